/*
 * Glass that holds a tinted liquid shown by a child named filler. Hovering it over a water tap
 * asks the tap to fill it. Hovering over a mouth while the filler is not fully transparent starts
 * a drink coroutine, which empties the glass only if it stays overlapping the mouth for 1.5
 * seconds. Trashing destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using Restaurant.Core.Enitites;
using UnityEngine;
using Restaurant.Core.Enitites.Character;

namespace Restaurant {

	            public class IOGlass : IOLiquidCarrier {
		            private SpriteRenderer fillerRenderer;
		            private AudioClip drinkClip;
		            private bool drinking;
		            /// <summary>
		            /// Fully transparent black marks an empty glass; the filler colour is compared
		            /// to this exactly.
		            /// </summary>
		            private Color emptyColor = new Color(0, 0, 0, 0);

		            public override void Init() {
			              base.Init();
			              id = ID.GLASS;
			              onReleaseFilter.AddInteractors(ID_Restaurant.JUICE_MACHINE, ID_Restaurant.WATER_TAP, ID.SPEAKER,
				                ID.FORBIDDEN_AREA, ID.STAND_MIC);

			              groundHitClip = Resources.Load<AudioClip>("Audio/ceramic_impact");
			              // Transform.Find returns null when no child named filler exists, so
			              // GetComponent then throws.
			              fillerRenderer = transform.Find("filler").GetComponent<SpriteRenderer>();
			              drinkClip = Resources.Load<AudioClip>("Audio/drinking");
		            }

		            public override bool OnHover(IEntity interactor) {
			              if(interactor as IOWaterTap) {
				                ((IOWaterTap)interactor).FillWater((IOGlass)this);
			              }
			              else if(interactor as IEMouth) {
				                // Color equality compares all four components, so any difference
				                // from (0,0,0,0) counts as filled.
				                if(!fillerRenderer.color.Equals(emptyColor)) {
					                  ((IEMouth)interactor).OnDrinkableHover(this);
					                  // The drinking flag stops a second coroutine from starting
					                  // on every hover call while one is running.
					                  if(!drinking)
						                    StartCoroutine(OnDrink(interactor as IEMouth));
				                }
			              }
			              // Base hover handling still runs for every interactor.
			              return base.OnHover(interactor);
		            }

		            public IEnumerator OnDrink(IEMouth mouth) {
			              drinking = true;
			              // Counts down once per frame; the loop also ends as soon as the two
			              // colliders stop overlapping.
			              float timer = 1.5f;
			              do {
				                yield return null;
				                timer -= Time.deltaTime;
			              } while(Overlapping(mouth.MainCollider.bounds, MainCollider.bounds) && timer > 0);

			              // Only a full 1.5 s of contact empties the glass. For example, leaving
			              // after 1 s leaves the timer at 0.5 and the fill unchanged.
			              if(timer <= 0f) {
				                fillerRenderer.color = new Color(0, 0, 0, 0);
			              }

			              drinking = false;
		            }

		            /// <summary>
		            /// Strict axis-aligned test on x and y; touching edges do not count, and z is
		            /// ignored.
		            /// </summary>
		            private bool Overlapping(Bounds b1, Bounds b2) {
			              return b1.min.x < b2.max.x && b1.max.x > b2.min.x && b1.min.y < b2.max.y && b1.max.y > b2.min.y;
		            }

		            /// <summary>
		            /// Moves the glass 2 units down, waits half a second, then runs release
		            /// handling.
		            /// </summary>
		            IEnumerator MoveDownwards() {
			              Vector3 bottomPos = Position;
			              bottomPos.y -= 2f;
			              MoveTo(bottomPos, null);
			              yield return new WaitForSeconds(0.5f);
			              OnReleased();
		            }

		            public override bool OnTrashed() {
			              Destroy(gameObject);
			              return true;
		            }

				}
}
