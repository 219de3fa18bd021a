/*
 * Holds a single item with id 22, places it with no horizontal spread and draws it at sorting
 * order 25, above lower-ordered sprites.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IECharacterEyes : IEShelf
    {
        public override void Init()
        {
            base.Init();
            // With a range of 0, SetPlacementRange clamps x to 0, so the item is centred.
            placementRange = 0f;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id == 22)
            {
                print(interactee.name + "/////////////////*******" + base.transform.childCount);
                // Any existing child means the slot is taken, so a second item is refused.
                if (base.transform.childCount > 0)
                {
                    return false;
                }
                HandleInteractee(interactee);
                SpriteRenderer component = interactee.GetComponent<SpriteRenderer>();
                if ((bool)component)
                {
                    component.sortingOrder = 25;
                }
                return true;
            }
            return false;
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) / 2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
