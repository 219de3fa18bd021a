/*
 * Brinjal item that can be released onto a plate, stove pot, chopping pad, knife, stand mic or
 * tomato. Handing it a tomato starts preparing a vegetable dish from both. Trashing or consuming
 * it runs the inherited ResetPosition coroutine.
 */
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IOBrinjal : IOPreparable {
		            public override void Init() {
			              base.Init();
			              onReleaseFilter.AddInteractors(ID_Restaurant.PLATE, ID_Restaurant.STOVEPOT,
				                ID_Restaurant.CHOPPINGPAD, ID_Restaurant.KNIFE, ID.STAND_MIC, ID_Restaurant.TOMATO);

			              // Stored for the inherited reset to return to.
			              initPos = transform.position;
		            }

		            

		            public override bool OnHandleInteractee(IObject interactee) {
			              // Any preparable is claimed by returning true, but only a tomato starts
			              // a dish; other preparables are accepted and nothing happens.
			              if(interactee as IOPreparable) {
				                if(interactee as IOTomato) {
					                  StartCoroutine(PrepareFood("VegFood", LocalPosition, (IOPreparable)interactee, Parent));
				                }
				                return true;
			              }

			              return false;
		            }

		            /// <summary>
		            /// Consuming follows the same path as trashing.
		            /// </summary>
		            public override void OnConsume() {
			              OnTrashed();
		            }

		            public override bool OnTrashed() {
			              StartCoroutine(ResetPosition());
			              return true;
		            }
	            }
}
