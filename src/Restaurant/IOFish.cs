/*
 * Fish item that can be dropped on a knife, chopping pad, stand mic, oven, fridge, plate or stove
 * pot. The chopping pad toggles isSliceable, and SetStatic lets other code set the inherited
 * static flag. Trashing or consuming hides it for five seconds and then restores its start
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using Restaurant.Core.Enitites;
using UnityEngine;

namespace Restaurant {
	            public class IOFish : IOEatable {
		                        public bool isSliceable;

		            private Vector3 initPos;
		            public override void Init() {
			              base.Init();
			              id = ID_Restaurant.FISH;
			              onReleaseFilter.AddInteractors(ID_Restaurant.KNIFE, ID_Restaurant.CHOPPINGPAD,
				                ID.STAND_MIC, ID_Restaurant.OVEN, ID_Restaurant.FRIDGE, ID_Restaurant.PLATE, 
                                ID_Restaurant.STOVEPOT);

			              initPos = transform.position;
		            }

		            /// <summary>
		            /// Only sets the inherited isStatic flag and logs the new value to the console.
		            /// </summary>
		            public void SetStatic(bool status) {
			              isStatic = status;
			              print("static called " + status.ToString());
		            }

		            public override IEnumerator ResetPosition() {
			              // Moves out of sight at once; the five-second wait runs on this object.
			              Position = new Vector3(Position.x, -25f, 10f);

			              yield return new WaitForSeconds(5f);

			              gameObject.SetActive(true);
			              transform.position = initPos;
			              SetParent();
			              // Release handling runs again at the start point.
			              OnReleased();
		            }

		            public override void OnConsume() {
			              OnTrashed();
		            }

		            public override bool OnTrashed() {
			              StartCoroutine(ResetPosition());
			              return true;
		            }
	            }
}
