/*
 * Shelf with id 14 that uses the base placement rule; its Init sets only the id and does not call
 * base.Init.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IETrollyContainer : IEShelf
    {
        public override void Init()
        {
            id = 14;
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
