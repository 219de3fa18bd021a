/*
 * A ground surface with id 42. It runs the base surface setup and lists six interactor ids,
 * including id 41 for the books, in its release filter.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOBooks_Shelf : IEGroundSurface
    {
        public override void Init()
        {
            base.Init();
            id = 42;
            onReleaseFilter.AddInteractors(new int[] { 5, 7, 29, 41, 44, 24});
        }
    }
}
