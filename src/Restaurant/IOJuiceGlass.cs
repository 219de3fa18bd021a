using UnityEngine;
using Restaurant.Core.Enitites;
using Restaurant.Common;
using Restaurant.Library;
using Restaurant.DTO;

// a concrete implementation of a object &
// implementation of a device
namespace Restaurant 
{
    public class IOJuiceGlass : IOSimple {
        public override void Init () {
            base.Init ();
            // Assigned after base.Init, so this id is the one that remains.
            id = 5140;
        }
    }
}
