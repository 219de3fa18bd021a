/*
 * Shelf that refuses items with id 33 and otherwise places items exactly as the base shelf does.
 */
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Entity
{
    public class IEMusicalPlatform : IEShelf
    {
        public override bool OnHandleInteractee(IObject interactee)
        {
            if (interactee.id == 33)
            {
                return false;
            }
            return base.OnHandleInteractee(interactee);
        }
    }
}
