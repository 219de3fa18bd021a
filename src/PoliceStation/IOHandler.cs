/*
 * A chair-derived handler with id 19. Its release filter lists id 18, and IOKeys resets its
 * rotation when it is handled by id 19.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOHandler : IOChair
    {
        public override void Init()
        {
            id = 19;
            onReleaseFilter.AddInteractors(new int[] { 18 });
        }
    }
}
