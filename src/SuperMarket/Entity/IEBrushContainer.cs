/*
 * Shelf with id 11 that narrows placement to half its width and puts every item at the same depth.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEBrushContainer : IEShelf
    {
        public override void Init()
        {
            id = 11;
            // With this value and a Width of 2, x is clamped to ±0.5.
            placementRange = 0.5f;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            return base.OnHandleInteractee(interactee);
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
        /// <summary>
        /// Depth does not step back for each child as it does in the base shelf, so all items share
        /// localZ.
        /// </summary>
        protected override float SetZ()
        {
            return localZ;
        }
    }
}
