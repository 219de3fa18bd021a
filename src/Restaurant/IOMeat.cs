/*
 * A preparable meat item. When a potato is dropped on it, the two combine into the prefab named
 * NonVegFood. It goes back to its start position when consumed or trashed.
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
	public class IOMeat : IOPreparable {

		public override void Init () {
			base.Init();
            onReleaseFilter.AddInteractors (Plate.id, 5126, 5134, 5138, 5139, 20);
			initPos = transform.position;
		}

		/// <summary>
		/// Lets other objects, such as the oven's update loop, lock or free the meat.
		/// </summary>
		public void SetStatic (bool status) {
			isStatic = status;
		}

		public override bool OnHandleInteractee (IObject interactee) {
			if (interactee as IOPreparable) {
				// Other preparables are accepted with no effect.
				if (interactee as IOPotato) {
					StartCoroutine (PrepareFood ("NonVegFood", LocalPosition,
                                                (IOPreparable) interactee, Parent));
				}
				return true;
			}

			return false;
		}

		public override void OnConsume () {
			OnTrashed ();
		}

		public override bool OnTrashed () {
			StartCoroutine (ResetPosition ());
			return true;
		}
	}
}
