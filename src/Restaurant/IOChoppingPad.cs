/*
 * Static chopping board that takes one item at a time and marks it sliceable while it sits there.
 * OnHandleInteractee decides by item id whether to take an item. Accepted items are parented to
 * the board and moved so their bottom rests on baseLine, and OnChildRemoved clears the flag when
 * they leave. baseLine is in the board's local space and is drawn in the editor as a red line as
 * wide as the board.
 */
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IOChoppingPad : IOSimpleRes {
		            /// <summary>
		            /// Local-space point whose y is the resting height for an item's bottom, and
		            /// whose x and z become the item's local x and depth.
		            /// </summary>
		            public Vector3 baseLine;

		            public override void Init() {
			              base.Init();
			              id = ID_Restaurant.CHOPPINGPAD;

			              onReleaseFilter.AddInteractors(ID_Restaurant.FOOD, ID_Restaurant.FISH, ID_Restaurant.CABBAGE,
				                                             ID_Restaurant.BROCCOLI, ID_Restaurant.FRUIT);

			              isStatic = true;
		            }

		            public override bool OnHandleInteractee(IObject interactee) {
			              // Returning false while occupied is the only case in which the board
			              // refuses a drop.
			              if(IsOccupied())
				                return false;
			              // Converted to world space because the bottom-snapping in SetNewPosition
			              // takes a world y.
			              Vector3 localBaseLine = transform.TransformPoint(baseLine);

			              // Any id without a case, and any fruit or food with no sliced prefab
			              // name, is left where it is but still reported as handled.
			              switch(interactee.id) {
				                case ID_Restaurant.FISH:
					                  ((IOFish)interactee).isSliceable = true;
					                  SetNewPosition(interactee, localBaseLine);
					                  break;

				                // Already sliced food is placed on the board without being flagged
				                // sliceable.
				                case ID_Restaurant.SLICEDFOOD:
					                  SetNewPosition(interactee, localBaseLine);
					                  break;

				                // Only items whose id is the shared PREPARABLE value land here.
				                case ID_Restaurant.PREPARABLE:
					                  ((IOPreparable)interactee).isSliceable = true;
					                  SetNewPosition(interactee, localBaseLine);
					                  break;

				                case ID_Restaurant.FRUIT:
					                  // Only fruit that names a sliced prefab can be cut; other
					                  // fruit is not moved.
					                  if(!string.IsNullOrEmpty(((IOFruit)interactee).slicedPrefabName)) 
					                  {
					                    ((IOFruit)interactee).isSliceable = true;
					                    SetNewPosition(interactee, localBaseLine);
					                  }
					                  break;

				                case ID_Restaurant.FOOD:
					                  if(!string.IsNullOrEmpty(((IOFood)interactee).slicedPrefabName)) {
						                    ((IOFood)interactee).isSliceable = true;
						                    SetNewPosition(interactee, localBaseLine);
					                  }
					                  break;

				                case ID_Restaurant.BROCCOLI:
					                  ((IOBroccoli)interactee).isSliceable = true;
					                  SetNewPosition(interactee, localBaseLine);
					                  break;

				                case ID_Restaurant.CABBAGE:
					                  ((IOCabbage)interactee).isSliceable = true;
					                  SetNewPosition(interactee, localBaseLine);
					                  break;

				                default:
					                  break;
			              }

			              return true;
		            }


		            private bool IsOccupied() 
		            {
			              // One existing child is tolerated, and a second means an item is already
			              // on the board. For example, a childCount of 1 is free and 2 is taken.
			              if(transform.childCount > 1) return true;

			              return false;
		            }


		            private void SetNewPosition(IObject interactee, Vector3 newPos) 
		            {
			              // The item is parented first, so the conversion into board space below
			              // and later occupancy checks include it.
			              interactee.SetParent(this, null);

			              // Gets the world position that puts the item's bottom at the baseline's
			              // world y, then converts that position into board space.
			              newPos = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(newPos.y));

			              // x and z come straight from baseLine, so every item is centred and
			              // layered the same way wherever it was dropped.
			              newPos.x = baseLine.x;
			              newPos.z = baseLine.z;

			              interactee.MoveTo(newPos, null, true);
		            }

		            /// <summary>
		            /// Mirrors the switch above. SLICEDFOOD has no flag to clear, so it falls to
		            /// default.
		            /// </summary>
		            public override void OnChildRemoved(IEntity child) {
			              switch(child.id) {
				                case ID_Restaurant.FISH:
					                  ((IOFish)child).isSliceable = false;
					                  break;

				                case ID_Restaurant.PREPARABLE:
					                  ((IOPreparable)child).isSliceable = false;
					                  break;

				                case ID_Restaurant.FRUIT:
					                  ((IOFruit)child).isSliceable = false;
					                  break;

				                case ID_Restaurant.FOOD:
					                  ((IOFood)child).isSliceable = false;
					                  break;

				                case ID_Restaurant.BROCCOLI:
					                  ((IOBroccoli)child).isSliceable = false;
					                  break;

				                case ID_Restaurant.CABBAGE:
					                  ((IOCabbage)child).isSliceable = false;
					                  break;

				                default:
					                  break;
			              }
		            }

		            /// <summary>
		            /// Editor gizmo shown while selected. The line spans Width centred on
		            /// baseLine.x and is transformed into world space before drawing.
		            /// </summary>
		            void OnDrawGizmosSelected() {
			              Gizmos.color = Color.red;
			              Vector3 from = new Vector3((-Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
			              Vector3 to = new Vector3((Width * 0.5f) + baseLine.x, baseLine.y, baseLine.z);
			              from = transform.TransformPoint(from);
			              to = transform.TransformPoint(to);
			              Gizmos.DrawLine(from, to);
		            }

	            }
}
