/*
 * Shelf that only sets its id to 19; its OnHandleInteractee just calls the base, so placement is
 * inherited unchanged.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEBreadBasket : IEShelf
    {
        public override void Init()
        {
            id = 19;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            return base.OnHandleInteractee(interactee);
        }
    }
}
