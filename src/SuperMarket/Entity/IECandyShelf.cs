/*
 * Shelf that accepts only items with id 42 whose bottom is at or above its own, then places them
 * with the base placement.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IECandyShelf : IEShelf
    {
        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id != 42)
            {
                return false;
            }
            // An item whose bottom lies below the shelf's bottom is refused, the same check the
            // base shelf makes.
            if (interactee.Bottom < Bottom)
            {
                return false;
            }
            HandleInteractee(interactee);
            return true;
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
