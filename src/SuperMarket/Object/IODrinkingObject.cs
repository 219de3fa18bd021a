/*
 * Models a drinkable object that a mouth can take when it is released. The drank flag is true
 * after Init, PlayAnim0 sets it to false and plays "anim0", and PlayAnim1 sets it back to true and
 * plays "anim1". PlayAnim1 also puts the rotation back to its Init value one second later. When
 * the hovering interactor has the Mouth id, OnHover hands this object to that mouth before the
 * base hover logic runs.
 */
using SuperMarket.Core.Enitites.Character;
using SuperMarket.Core.Enitites;
using SuperMarket.Entity;
using System.Collections;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IODrinkingObject : IOSObject
    {
        public bool drank;
        public Animator animator;
        /// <summary>
        /// Rotation captured in Init; ReleaseObj restores it after the drinking animation.
        /// </summary>
        private Quaternion rot;
        public override void Init()
        {
            base.Init();

            onReleaseFilter.AddInteractors((int)Character.Mouth);
            rot = transform.rotation;
            drank = true;
        }
        public void PlayAnim0()
        {
            drank = false;
            if (animator)
            {
                animator.Play("anim0");
            }
        }
        public void PlayAnim1()
        {
            drank = true;
            if (animator)
            {
                animator.Play("anim1");
            }
            // The rotation is restored one second later, not right away, so the "anim1" animation
            // can play first.
            StartCoroutine(ReleaseObj());
        }
        public override bool OnHover(IEntity interactor)
        {
            switch (interactor.id)
            {
                case (int)Character.Mouth:
                    (interactor as IECharacterMouth).OnMouthHover(this);
                    break;
            }
            return base.OnHover(interactor);
        }
        IEnumerator ReleaseObj()
        {
            yield return new WaitForSeconds(1f);
            transform.rotation = rot;
        }
    }
}
