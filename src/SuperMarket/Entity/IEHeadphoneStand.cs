/*
 * Stand that takes any item with id 20 and places it with the base shelf placement, without the
 * base check on the item's bottom.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Object;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEHeadphoneStand : IEShelf
    {
        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id == 20)
            {
                HandleInteractee(interactee);
                return true;
            }
            return false;
        }
    }
}
