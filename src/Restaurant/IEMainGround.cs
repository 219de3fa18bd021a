/*
 * Keeps items dropped on the main floor inside the visible play area. Init records the floor
 * collider's horizontal extent and the camera's bottom edge once. Each time an item is handled,
 * any part lying below or beside those limits is pushed back in. The item is then moved there with
 * a depth recomputed from its new bottom.
 */
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IEMainGround : IEGround {
		            float leftLimit;
		            float rightLimit;
		            float bottomLimit;

		            public override void Init() {
			              base.Init();
			              BoxCollider2D boxCollider = iSystem.GetComponent<BoxCollider2D>();
			              leftLimit = boxCollider.bounds.min.x;
			              rightLimit = boxCollider.bounds.max.x;
			              // The bottom of an orthographic view is the camera y minus
			              // orthographicSize, which is half the view height. For example, a camera
			              // at y 0 with size 5 gives -5. The value is captured once here and is
			              // not tracked afterwards.
			              bottomLimit = iSystem.Camera.transform.position.y - iSystem.Camera.orthographicSize;
		            }

		            public override bool OnHandleInteractee(IObject interactee) {
			              base.OnHandleInteractee(interactee);
			              // Vector3.zero doubles as "no correction needed"; each branch below
			              // fills in only what it changes.
			              Vector3 newDropPos = Vector3.zero;
			              if(interactee.Bottom < bottomLimit) {
				                newDropPos = interactee.PositionAfterSettingBottom(bottomLimit);
			              }
			              if(interactee.Left < leftLimit) {
				                // Centre x is the limit plus half the width, so the left edge
				                // lands on the limit. For example, a limit of -8 and width 2 give
				                // x -7.
				                newDropPos.x = leftLimit + interactee.Width * .5f;
				                // Keeps the item's current y unless the bottom check already set
				                // one. A corrected y of exactly 0 counts as unset here.
				                newDropPos.y = newDropPos.y != 0 ? newDropPos.y : interactee.Position.y;
			              }
			              else if(interactee.Right > rightLimit) {
				                newDropPos.x = rightLimit - interactee.Width * .5f;
				                newDropPos.y = newDropPos.y != 0 ? newDropPos.y : interactee.Position.y;
			              }

			              // An item already inside every limit keeps its position and is not
			              // moved.
			              if(newDropPos != Vector3.zero) {
				                // Depth is derived from the bottom edge the item will have there.
				                newDropPos.z = GetZOrder(interactee.Bottom + newDropPos.y - interactee.Position.y);
				                interactee.MoveTo(newDropPos, null, false);
			              }
			              // Reports the item as handled whether or not it was moved.
			              return true;
		            }
	            }
}
