/*
 * Lets a character eat and drink. Food with id 3, 31 or 42 is parented to the mouth, trashed, and
 * answered with a chewing animation and the eating sound. A drink with id 36 or 37 held over the
 * mouth is tilted, parented and animated, and the drinking sound plays. OnMouthHover records the
 * hovered item and opens the mouth, and IEUpdate closes the mouth once that item is gone or no
 * longer overlaps it. The chewing look comes from the isEating flag, which SetBool coroutines flip
 * and MouthAnim turns into open and shut frames.
 */
using System.Collections;
using SuperMarket.Core.Enitites;
using SuperMarket.Core.Enitites.Character;
using SuperMarket.Library;
using SuperMarket.Object;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IECharacterMouth : IEMouth
    {
        /// <summary>
        /// The item last hovered over the mouth; IEUpdate checks it every update to decide when to
        /// close the mouth.
        /// </summary>
        private IObject iObj;

        public float localY;

        public float localZ;

        private bool isEating;

        private AudioClip eatingSound;

        private AudioClip drinkingSound;

        public override void Init()
        {
            base.Init();
            eatingSound = Resources.Load<AudioClip>("Audio/eating sound");
            drinkingSound = Resources.Load<AudioClip>("Audio/drinking juice sound");
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id != 3 && interactee.id != 31 && interactee.id != 42)
            {
                return false;
            }
            // OnTrashed is called on the cast result, so every item with id 3, 31 or 42 is
            // expected to be an IOFood.
            IOFood iOFood = interactee as IOFood;
            StartCoroutine(Eat());
            StartCoroutine(MouthAnim());
            HandleInteractee(interactee);
            iOFood.OnTrashed();
            PlaySound(eatingSound);
            return true;
        }

        private IEnumerator MouthAnim()
        {
            // In each 0.2-second step until j reaches 1.4, the mouth opens or shuts according to
            // isEating, and a flip is scheduled 0.2 seconds later, so the mouth alternates; at the
            // end isEating is set and the mouth is shut.
            for (float j = 0f; j < 1.4f; j += 0.2f)
            {
                puppet.OpenMouth(!isEating);
                StartCoroutine(SetBool());
                yield return new WaitForSeconds(0.2f);
            }
            isEating = true;
            puppet.OpenMouth(!isEating);
        }

        private IEnumerator SetBool()
        {
            yield return new WaitForSeconds(0.2f);
            isEating = !isEating;
        }

        public override void OnDrinkableHover(IObject entity)
        {
            if (entity.id == 36 || entity.id == 37)
            {
                puppet.OpenMouth(value: true);
            }
        }

        public override void IEUpdate()
        {
            if (!iObj || !iObj.IsOverlapAABB(this))
            {
                if ((bool)puppet)
                {
                    puppet.OpenMouth(value: false);
                }
            }
        }

        private void HandleInteractee(IObject interactee)
        {
            interactee.SetParent(this);
            Vector3 vector = interactee.PositionAfterSettingBottom(localY);
            vector = base.transform.InverseTransformPoint(vector);
            vector.z = localZ;
            vector.y = localY;
            // An item whose bottom is already below the mouth's top glides in linearly; otherwise
            // it uses the ground-hit motion.
            LerpFunction lerpFunction = ((!(interactee.Bottom < Top)) ? LerpFunction.GetGroundHitFunction() : LerpFunction.GetLerpFunction(EasingFunction.Linear, Time.deltaTime * 5f));
            interactee.MoveTo(vector, lerpFunction, onParent: true);
        }

        public void OnMouthHover(IObject iObj)
        {
            // Only food and drink ids react here; any other item leaves iObj and the mouth
            // unchanged.
            if (iObj.id != 31 && iObj.id != 3 && iObj.id != 36 && iObj.id != 37 && iObj.id != 42)
            {
                return;
            }
            this.iObj = iObj;
            puppet.OpenMouth(value: true);
            if (iObj.id == 36 || iObj.id == 37)
            {
                IODrinkingObject iODrinkingObject = iObj as IODrinkingObject;
                // Only a drink not yet marked drank is tilted to 50 degrees, drawn at order 25,
                // moved into the mouth and animated.
                if (!iODrinkingObject.drank)
                {
                    iODrinkingObject.transform.eulerAngles = new Vector3(0f, 0f, 50f);
                    SpriteRenderer component = iObj.GetComponent<SpriteRenderer>();
                    if ((bool)component)
                    {
                        component.sortingOrder = 25;
                    }
                    HandleInteractee(iObj);
                    iODrinkingObject.PlayAnim1();
                    PlaySound(drinkingSound);
                }
            }
        }
    }
}
