/*
 * A plate variant that accepts any IOEatable, parents it and snaps it to baseLine; every other
 * interactee is refused.
 */
using UnityEngine;
using Restaurant.Core.Enitites;
using Restaurant.Common;
using Restaurant.Library;
using Restaurant.DTO;

// a concrete implementation of a object &
// implementation of a device
namespace Restaurant 
{
	public class IOPlateCore : IOSimple {
	    public Vector3 baseLine;

		public override void Init () {
			base.Init ();
            id = Plate.id;
			onReleaseFilter.AddInteractors (3, 5, 7, 101, 5123);
			groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
		}

		public override bool OnHandleInteractee (IObject interactee) {
			if (interactee as IOEatable) {
				// No occupancy check: each eatable dropped here is placed at the same baseLine.
				interactee.SetParent (this);
				interactee.LocalPosition = baseLine;
				return true;
				}
				return false;
			}
	}
}
