/*
 * Opens the character's mouth while something edible or drinkable hovers over it, and closes it
 * after a few updates without a hover. Hovering an eatable stores it. Dropping that same object on
 * the mouth plays a one-second eating animation with sound and calls the object's OnConsume.
 * Drinking only plays a sound.
 */
using UnityEngine;
using System.Collections;

namespace PoliceStation.Core.Enitites.Character
{
    public class IEMouth : IEntity
    {

        public Vector3 baseline;

        private Animator eatingAnimation;

        private AudioClip eatingClip;
        private AudioClip drinkingClip;
        private Puppet puppet;
        private IOEatable eatable;

        /// <summary>
        /// Counts IEUpdate calls since the last hover; every hover sets it back to 0.
        /// </summary>
        private int counter;


        public override void Init()
        {
            id = 104;

            eatingClip = Resources.Load<AudioClip>("Audio/eating");
            drinkingClip = Resources.Load<AudioClip>("Audio/drinking");
            eatingAnimation = transform.Find("Eating Animation").GetComponent<Animator>();
            eatingAnimation.gameObject.SetActive(false);
            puppet = GetComponentInParent<Puppet>();
        }

        public override void IEUpdate()
        {
            // Steady hovers keep the mouth open. After more than 10 updates with no hover it
            // closes, and it is closed again on every update after that.
            if (++counter > 10)
            {
                if (puppet)
                {
                    puppet.OpenMouth(false);
                }
            }
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Only the object last passed to OnEatableHover is accepted.
            if (eatable == interactee)
            {
                StartCoroutine(Eat());
                eatable.OnConsume();
                return true;
            }

            return false;
        }

        private IEnumerator Eat()
        {
            eatingAnimation.gameObject.SetActive(true);
            eatingAnimation.Play("EatingAnimation");

            PlaySound(eatingClip, true);
            yield return new WaitForSeconds(1);

            eatingAnimation.gameObject.SetActive(false);
        }
        internal void Drink()
        {
            PlaySound(drinkingClip, true);
        }
        public void OnEatableHover(IOEatable eatable)
        {
            this.eatable = eatable;
            counter = 0;
            puppet.OpenMouth(true);
        }

        public void OnDrinkableHover(IObject entity)
        {
            // Only an entity whose id is 24 opens the mouth.
            if (entity.id == 24)
            {
                counter = 0;
                puppet.OpenMouth(true);
            }
        }
    }
}
