/*
 * Wall spot that accepts only items with id 40 and places them with the base shelf placement,
 * without the base check on the item's bottom.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEClockWall : IEShelf
    {
        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id != 40)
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
