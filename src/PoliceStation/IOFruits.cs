/*
 * A cookie-like eatable that takes id 4 in place of 39. IOBowl lets id 4 in even when it is
 * occupied.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Core.Enitites.Character;
using UnityEngine;

namespace PoliceStation
{
    public class IOFruits : IOCookies
    {
        public override void Init()
        {
            base.Init();
            id = 4;

        }
    }
}
