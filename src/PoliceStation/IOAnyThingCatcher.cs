/*
 * A simple object with id 34. Its release filter lists id 35, the id IOAnyThingHolder takes, so a
 * released catcher can be offered to a holder.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Library;
using static PoliceStation.Library.EasingFunction;
using UnityEngine;

namespace PoliceStation
{
    public class IOAnyThingCatcher : IOSimple
    {
        public override void Init()
        {
            base.Init();

            id = 34;
            onReleaseFilter.AddInteractors(new int[] { 35 });
        }
    }
}
