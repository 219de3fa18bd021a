/*
 * A simple object with id 41. Its release filter lists ids 42 and 25, the ids IOBooks_Shelf and
 * IEMidSurface take.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOBooks : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = 41;
            onReleaseFilter.AddInteractors(new int[] { 42, 25 });
        }
    }
}
