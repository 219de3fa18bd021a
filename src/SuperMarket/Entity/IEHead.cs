/*
 * Head slot that takes one hat (id 20) whose canGoOnHead flag is set. It places the hat with the
 * base shelf placement within a tenth of the head's width and draws it at sorting order 25.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Object;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEHead : IEShelf
    { 
        public override void Init()
        {
            base.Init();
            // This runs after base.Init, which sets id 6 and the drop sound. The narrow range
            // keeps x within ±Width/20, for example ±0.1 for a Width of 2.
            placementRange = 0.1f;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id == 20)
            {
                if ((interactee as IOHats).canGoOnHead)
                {
                    print(interactee.name+"/////////////////"+ base.transform.childCount);
                    // A head that already holds a child refuses any further hat.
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
            return false;
        }

        protected override float SetPlacementRange(float pos)
        {
            pos = Mathf.Clamp(pos, (0f - Width) /2f * placementRange, Width / 2f * placementRange);
            return pos;
        }
    }
}
