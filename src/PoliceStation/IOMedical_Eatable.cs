/*
 * A cookie-like eatable that keeps IOCookies behaviour but takes id 36, the same id IOFood sets.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Core.Enitites.Character;
using UnityEngine;

namespace PoliceStation
{
    public class IOMedical_Eatable : IOCookies
    {
        public override void Init()
        {
            base.Init();
            id = 36;
        }
    }
}
