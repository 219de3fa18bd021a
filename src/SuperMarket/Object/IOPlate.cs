/*
 * Models a plate that accepts food and other plates, so plates can be stacked. An accepted item is
 * parented to the plate and moved to local height localY and depth localZ. It glides if it is
 * already below the plate's top and drops otherwise.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Library;

namespace SuperMarket.Object
{
    public class IOPlate : IOSObject
    {
        public bool acceptSingle;
        public float localZ;
        public float localY;

        public override void Init()
        {
            base.Init();
            id = (int)Character.Plate;
            onReleaseFilter.AddInteractors((int)Character.Plate);
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            // Any other id returns false, and the item is not parented.
            if (interactee.id == (int)Character.Food || interactee.id == (int)Character.Plate)
            {
                // Items whose bottom is below the plate's bottom are refused.
                if (interactee.Bottom < Bottom)
                    return false;
                HandleInteractee(interactee);
                return true;
            }

            return false;
        }

        protected virtual void HandleInteractee(IObject interactee)
        {
            interactee.SetParent(this);
            UnityEngine.Vector3 answer = interactee.PositionAfterSettingBottom(localY);

            // The target is converted to local space because the item is now a child of the plate.
            answer = transform.InverseTransformPoint(answer);
            answer.z = localZ;
            // y is forced to localY, so only the computed x is kept.
            answer.y = localY;

            // Linear glide at deltaTime × 5 if the item is already below the top; otherwise it
            // uses the ground-hit drop.
            LerpFunction lerpFunction = (interactee.Bottom < Top) ? LerpFunction.GetLerpFunction(EasingFunction.Linear, UnityEngine.Time.deltaTime * 5) : LerpFunction.GetGroundHitFunction();
            interactee.MoveTo(answer, lerpFunction, true);
        }
    }
}
