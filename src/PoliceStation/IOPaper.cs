/*
 * A simple object with id 46 that can be released onto id 20. It destroys itself when trashed,
 * where IOCookies would regenerate.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOPaper : IOSimple
    {
        public override void Init()
        {
            base.Init();
            id = 46;
            onReleaseFilter.AddInteractors(new int[] { 20 });
        }

        public override bool OnTrashed()
        {
            Destroy(gameObject);
            return true;
        }
    }
}
