/*
 * Stand with id 23 that takes only items with id 24, switches them to their standing form and then
 * places them like any shelf item.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Object;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IECutleryStand : IEShelf
    {
        public override void Init()
        {
            id = 23;
        }

        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id == 24)
            {
                (interactee as IOCutlery).SetStandingCutlery();
                HandleInteractee(interactee);
                return true;
            }
            return false;
        }
    }
}
