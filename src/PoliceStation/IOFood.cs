/*
 * A cookie-like eatable that keeps all IOCookies behaviour but takes id 36 after the base sets 39.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Core.Enitites.Character;
using UnityEngine;

namespace PoliceStation
{
    public class IOFood : IOCookies
	{
        public override void Init()
        {
            base.Init();
            id = 36;
        }
    }
}
