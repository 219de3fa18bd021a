/*
 * Models a basket that food can be put into; Vegetables and Bottle are removed from its release
 * filter in Init. An accepted item is parented to the basket and moved to localY above the
 * basket's top. In local space its depth is set to localZ.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;
using SuperMarket.Library;

namespace SuperMarket.Object
{
    public class IOFoodBasket : IOSObject
    {
        public float localZ;
        public float localY;

        public override void Init()
        {
            base.Init();
            id = (int)Character.FoodBasket;
            onReleaseFilter.RemoveInteractors((int)Character.Vegetables, (int)Character.Bottle);
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Items whose bottom is below the basket's bottom are refused and stay where they are.
            if (interactee.Bottom < Bottom)
                return false;

            interactee.SetParent(this);
            Vector3 answer = interactee.PositionAfterSettingBottom(Top + localY);

            // The target is converted into the basket's local space because the item has just been
            // parented to the basket; z is then fixed at localZ so the item sits at a set depth.
            answer = transform.InverseTransformPoint(answer);
            answer.z = localZ;
            // If the item's bottom is already below the top, it glides linearly at deltaTime × 5;
            // otherwise it drops with the ground-hit curve.
            LerpFunction lerpFunction = (interactee.Bottom < Top) ? LerpFunction.GetLerpFunction(EasingFunction.Linear, Time.deltaTime * 5) : LerpFunction.GetGroundHitFunction();
            interactee.MoveTo(answer, lerpFunction, true);

            return true;
        }

        /// <summary>
        /// Drops from above are handled the same way and ignore the raycast point; subclasses can
        /// override this.
        /// </summary>
        public virtual bool OnHandleInteracteeFromTop(IObject interactee, Vector3 raycastPoint)
        {
            return OnHandleInteractee(interactee);
        }
    }
}
