/*
 * Shelf with id 41 that keeps the base drop sound and the base placement rule; it only replaces
 * the id after base.Init runs.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IETableShelf : IEShelf
    {
        public override void Init()
        {
            base.Init();
            id = 41;
        }
        protected override float SetPlacementRange(float pos)
        {
            // The same range as IEShelf: ±Width/2·placementRange.
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
