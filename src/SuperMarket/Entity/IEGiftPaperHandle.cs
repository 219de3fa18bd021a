/*
 * Holder with id 26 that takes gift paper (id 25) resting at or above its bottom. It straightens
 * the paper, disables its main collider and moves it to the holder's local height and depth.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Library;
using SuperMarket.Object;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEGiftPaperHandle : IEShelf
    {
        public override void Init()
        {
            id = 26;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id == 25)
            {
                IOGiftPaper iOGiftPaper = interactee as IOGiftPaper;
                if (interactee.Bottom < Bottom)
                {
                    return false;
                }
                // Straightening and disabling the collider happen only once the paper is taken.
                iOGiftPaper.SetStraightGiftPaper();
                iOGiftPaper.MainCollider.enabled = false;
                interactee.SetParent(this);
                // Unlike the base shelf, x stays where the paper lands with no range clamp, and
                // depth does not step back for each child.
                Vector3 vector = interactee.PositionAfterSettingBottom(localY);
                vector = base.transform.InverseTransformPoint(vector);
                vector.z = localZ;
                vector.y = localY;
                // Paper already below the holder's top glides in linearly; otherwise it uses the
                // ground-hit motion.
                LerpFunction lerpFunction = ((!(interactee.Bottom < Top)) ? LerpFunction.GetGroundHitFunction() : LerpFunction.GetLerpFunction(EasingFunction.Linear, Time.deltaTime * 5f));
                interactee.MoveTo(vector, lerpFunction, onParent: true);
                return true;
            }
            return false;
        }
    }
}
