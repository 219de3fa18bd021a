/*
 * Mirrors the meat item. A potato combines with meat dropped on it into the NonVegFood prefab, and
 * it goes back to its start position when consumed or trashed.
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
	public class IOPotato : IOPreparable {
		public override void Init () {
			base.Init();
			onReleaseFilter.AddInteractors (Plate.id, 5126, 5138, 5139, 20);
			// The world position at Init is kept in initPos.
			initPos = transform.position;
		}

		public override bool OnHandleInteractee (IObject interactee) {
			if (interactee as IOPreparable) {
				// Any other preparable is accepted with no effect.
				if (interactee as IOMeat) {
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
