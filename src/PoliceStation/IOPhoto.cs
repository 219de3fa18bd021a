/*
 * A simple object with id 46, which IOCamera creates at runtime. It can be released onto id 20 and
 * destroys itself when trashed.
 */
using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    public class IOPhoto : IOSimple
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
