/*
 * Serves as a plate that holds one food-type item at a time on its baseLine and can be stacked
 * with another plate. A drop is refused while an IOFood already sits on it. Food, sliced food,
 * fruit and fish are also refused while an IOPreparable child is present.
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
	public class IOPlate : IOSimple {
		public Vector3 baseLine;
		private AudioClip foodAudioClip;

		public override void Init () {
			base.Init ();
            id = Plate.id;
			onReleaseFilter.AddInteractors (3, 5, 7, 101, 5119, 5142, 4, Fish.id);
			// The plate's ground impact sound is replaced with a ceramic one.
			groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
			foodAudioClip = Resources.Load<AudioClip>("Audio/FoodMakingSound");
		}

		public override bool OnHandleInteractee (IObject interactee) {
			if(IsOccupied()){
				return false;
			}

			Vector3 worldPos = transform.TransformPoint (baseLine);

			switch (interactee.id) {

				case 5122: // preparables
				// A preparable is snapped straight to baseLine through LocalPosition, without the
				// MoveTo used in the other cases.
				if(IsPreparablePresent()){
						return false;
					}
					interactee.SetParent (this);
					interactee.LocalPosition = baseLine;
					break; 

				// A plate is stacked without the preparable check.
				case Plate.id:
					SetNewPosition (interactee, worldPos);
					break;
				case 5119: // food
				if(IsPreparablePresent()){
						return false;
					}
					SetNewPosition (interactee, worldPos);
					break;
				case 5142: // slicedFoods
					if (IsPreparablePresent ()) {
						return false;
					}
					SetNewPosition (interactee, worldPos);
					break;
				case 4: // fruit
					if(IsPreparablePresent()){
							return false;
						}
						SetNewPosition (interactee, worldPos);
						break;
				case Fish.id: // fish
					if(IsPreparablePresent()){
							return false;
						}
						SetNewPosition (interactee, worldPos);
						break;

				default: return false;
				}

				return true;
		}

		/// <summary>
		/// Only an IOFood child counts here; IsPreparablePresent checks for IOPreparable instead.
		/// </summary>
		private bool IsOccupied(){
			foreach (Transform child in transform) {
				if(child.GetComponent<IOFood>()){
					return true;
				}
			}
			return false;
		}
		private void OnDrawGizmosSelected () {
			Gizmos.color = Color.red;

			Vector3 A = new Vector3 (-(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
			Vector3 B = new Vector3 (+(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);

			A = transform.TransformPoint (A);
			B = transform.TransformPoint (B);

			Gizmos.DrawLine (A, B);
		}

		/// <summary>
		/// newPos is overwritten with baseLine, so the position passed in has no effect; the item
		/// moves to baseLine shifted by incX.
		/// </summary>
		private void SetNewPosition (IObject interactee, Vector3 newPos, float incX = 0) {
			interactee.SetParent (this);
			newPos = baseLine;
			newPos.x = (baseLine.x) + incX;
			interactee.MoveTo (newPos);
		}

		private bool IsPreparablePresent () {
			foreach (Transform child in transform) {
				if (child.GetComponent<IOPreparable> ()) {
					return true;
				}
			}

			return false;
		}
	}
}
