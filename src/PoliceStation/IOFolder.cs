/*
 * A simple object with id 33 that, once released, can be offered to the surfaces with ids 25 and
 * 26.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Core.Enitites.Character;
using UnityEngine;

namespace PoliceStation
{
    public class IOFolder : IOSimple
    {

        public override void Init()
        {
            base.Init();
            id = 33;
            onReleaseFilter.AddInteractors(new int[] { 25, 26});
        }
    }
}
