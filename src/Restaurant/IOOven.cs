/*
 * Runs an oven with a door. Food, meat, fish, sliced food or fruit dropped on it is seated on
 * baseLine, stored in a typed field with a flag, and both fog objects are shown. Each IUpdate
 * locks the stored item while the close object is active and frees it while open is active, so it
 * cannot be dragged out through a closed door. Removing any child clears the stored items and
 * hides the fog again.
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
	public class IOOven : IOSimpleTap {
		public Vector3 baseLine;
		IOFood food = null;
		IOMeat meat = null;
		IOFish fish = null;
		IOSlicedFood slicedFood = null;
		IOFruit fruit = null;
		bool isFood = false;
		bool isFish = false;
		bool isSlicedFood = false;
		bool isMeat = false;
		bool isFruit = false;
		public GameObject foggAnim;
		public  GameObject foggAnim2;
		public override void Init () {
			base.Init();
			id = 5134;
			onReleaseFilter.AddInteractors (5119, 5129, Fish.id, 5142, 4);
			foggAnim.SetActive(false);
			foggAnim2.SetActive(false);
		}

		public override bool OnHandleInteractee (IObject interactee) {
			Vector3 worldPos = transform.TransformPoint (baseLine);
			// Any child carrying an IObject fills the oven, so only one item is inside at a time.
			if(IsOccupied()){
				return false;
			}
			

			switch (interactee.id) {

				case 5119: // food
					// Items cannot be put in while the closed door is showing.
					if (close != null && close.activeInHierarchy) {
						return false;
					}
					SetNewPosition(interactee, worldPos, 0);
					food = (IOFood) interactee;
					isFood = true;
					print("food in oven");
					PlayAnim();
					break;
				case 5129: // meat
					print("meat in oven");
					if (close != null && close.activeInHierarchy) {
						return false;
					}
					SetNewPosition(interactee, worldPos, 0);
					meat = (IOMeat) interactee;
					isFood = true;
					PlayAnim();
					break;
				case Fish.id: // fish
					print("meat in oven");
					if (close != null && close.activeInHierarchy) {
						return false;
					}
					SetNewPosition(interactee, worldPos, 0);
					fish = (IOFish) interactee;
					isFish = true;
					PlayAnim();
					break;
				case 5142: // slicedFood
					print("meat in oven");
					if (close != null && close.activeInHierarchy) {
						return false;
					}
					SetNewPosition(interactee, worldPos, 0);
					slicedFood = (IOSlicedFood) interactee;
					isSlicedFood = true;
					PlayAnim();
					break;
				case 4: // fruit
					print("fruit in oven");
					if (close != null && close.activeInHierarchy) {
						return false;
					}
					SetNewPosition(interactee, worldPos, 0);
					fruit = (IOFruit) interactee;
					isFruit = true;
					PlayAnim();
					break;
				// Ids that have no case here are refused.
				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Seats the item as the mixer stand does; incX shifts it along x from baseLine.x, and
		/// every caller passes 0.
		/// </summary>
		private void SetNewPosition (IObject interactee, Vector3 newPos, float incX = 0) {
			interactee.SetParent (this);
			newPos = transform.InverseTransformPoint (interactee.PositionAfterSettingBottom (newPos.y));
			newPos.x = (baseLine.x) + incX;
			newPos.z = baseLine.z;
			interactee.MoveTo (newPos);
		}

		public override void IUpdate () {
			if (isFood || isMeat || isFish || isSlicedFood || isFruit) {
				// Both checks run every frame. If neither door object is active, the item keeps
				// its last static state.
				if (food != null && open.activeInHierarchy) {
					food.SetStatic (false);
				}
				if (food != null && close.activeInHierarchy) {
					food.SetStatic (true);
				}

				
				if (meat != null && open.activeInHierarchy) {
					meat.SetStatic (false);
				}
				if (meat != null && close.activeInHierarchy) {
					meat.SetStatic (true);
				}

				if (fish != null && open.activeInHierarchy) {
					fish.SetStatic (false);
				}
				if (fish != null && close.activeInHierarchy) {
					fish.SetStatic (true);
				}

				if (slicedFood != null && open.activeInHierarchy) {
					slicedFood.SetStatic (false);
				}
				if (slicedFood != null && close.activeInHierarchy) {
					slicedFood.SetStatic (true);
				}

				if (fruit != null && open.activeInHierarchy) {
					fruit.SetStatic (false);
				}
				if (fruit != null && close.activeInHierarchy) {
					fruit.SetStatic (true);
				}
			}
		}

		public override bool OnTap (Vector2 worldPos, int pointerId) {
			// After the base tap handling, an open door frees the food at once instead of waiting
			// for the next IUpdate.
			base.OnTap (worldPos, pointerId);

			if (open.activeInHierarchy && food != null) {
				food.SetStatic (false);
			}

			return true;
		}
		/// <summary>
		/// Shows both fog objects; OnChildRemoved hides them again.
		/// </summary>
		void PlayAnim(){
			foggAnim.SetActive(true);
			foggAnim2.SetActive(true);
		}

		/// <summary>
		/// Any child removal turns the fog off, clears isFood and forgets the stored items, so
		/// closing the door locks only an item that is inside.
		/// </summary>
		public override void OnChildRemoved (IEntity child) {
			isFood = false;
			food = null; meat = null; fish = null; slicedFood = null; fruit = null;
			foggAnim.SetActive(false);
			foggAnim2.SetActive(false);
		}

		private bool IsOccupied(){
			// Only direct children are checked.
			foreach (Transform child in transform) {
				if(child.GetComponent<IObject>()){
					return true;
				}
			}
			return false;
		}

		private void OnDrawGizmosSelected () {
			Gizmos.color = Color.red;

			// Draws baseLine in the editor as a red line as wide as the oven.
			Vector3 A = new Vector3 (-(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
			Vector3 B = new Vector3 (+(Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);

			A = transform.TransformPoint (A);
			B = transform.TransformPoint (B);

			Gizmos.DrawLine (A, B);
		}
	}
}
