/*
 * A ground surface that runs the base surface setup and then takes id 26, which other objects list
 * in their release filters.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Library;
using static PoliceStation.Library.EasingFunction;
using UnityEngine;

namespace PoliceStation
{
    public class IEShortSurface : IEGroundSurface
    {
        float startZ;

        public override void Init()
        {
            base.Init();
            id = 26;
        }
    }
}
