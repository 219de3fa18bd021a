/*
 * A ground used as a table top. It refuses interactees with id 9 or 100 and leaves every other id
 * to the base ground handling.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IETableTop : IEGround
    {

        public override bool OnHandleInteractee(IObject interactee)
        {
            switch (interactee.id)
            {
                case 9:
                case 100:
                    return false;
                default:
                    return base.OnHandleInteractee(interactee);
            }
        }
    }
}
