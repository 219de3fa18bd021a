/*
 * Stand with id 21 that holds one hat (id 20) at a time. It gives the hat the stand's x scale and
 * its tilted look, then moves it to the stand's local height and depth.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Library;
using SuperMarket.Object;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEHatStand : IEShelf
    {
        public float scaleX = 1f;

        /// <summary>
        /// Static, so one value is shared by every IEHatStand; each Init overwrites it with that
        /// stand's scaleX just before building scale.
        /// </summary>
        private static float x;

        private Vector3 scale;

        public override void Init()
        {
            id = 21;
            x = scaleX;
            // Only x comes from the inspector value; y and z stay 1, so a scaleX of 0.8 gives a
            // hat scale of (0.8, 1, 1).
            scale = new Vector3(x, 1f, 1f);
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id == 20)
            {
                if (base.transform.childCount > 0)
                {
                    return false;
                }
                // The scale is applied before parenting and before the hat is switched to its
                // tilted look.
                interactee.LocalScale = scale;
                (interactee as IOHats).SetTiltedHat();
                interactee.SetParent(this);
                // Only y and z are fixed below; x keeps the landing position, since this path does
                // not call SetPlacementRange.
                Vector3 vector = interactee.PositionAfterSettingBottom(localY);
                vector = base.transform.InverseTransformPoint(vector);
                vector.z = localZ;
                vector.y = localY;
                LerpFunction lerpFunction = ((!(interactee.Bottom < Top)) ? LerpFunction.GetGroundHitFunction() : LerpFunction.GetLerpFunction(EasingFunction.Linear, Time.deltaTime * 5f));
                interactee.MoveTo(vector, lerpFunction, onParent: true);
                return true;
            }
            return false;
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
