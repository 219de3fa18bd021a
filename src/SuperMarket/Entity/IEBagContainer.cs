/*
 * Trolley-container variant that gives itself id 13 and clamps an item's x to
 * ±Width/2·placementRange, the same rule the base shelf uses.
 */
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEBagContainer : IETrollyContainer
    {
        public override void Init()
        {
            id = 13;
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
