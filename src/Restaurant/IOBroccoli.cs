/*
 * Broccoli item that records its scene start position and lists what it may be dropped on. When
 * trashed or consumed, it hides below the view for five seconds and then returns to that start.
 * The chopping pad sets isSliceable while holding it and clears the flag when it leaves.
 */
using System.Collections;
using System.Collections.Generic;
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IOBroccoli : IOEatable {
		            public bool isSliceable;

		            private Vector3 initPos;
		            public override void Init() {
			              base.Init();
			              id = ID_Restaurant.BROCCOLI;
			              onReleaseFilter.AddInteractors(ID_Restaurant.PLATE, ID_Restaurant.KNIFE,
				                ID_Restaurant.CHOPPINGPAD, ID.STAND_MIC);

			              initPos = transform.position;
		            }

		            public override IEnumerator ResetPosition() {
			              // Keeps x but moves to y -25 and z 10, out of sight, for the wait.
			              Position = new Vector3(Position.x, -25f, 10f);

			              // Runs on this object, so disabling it during the wait stops the return.
			              yield return new WaitForSeconds(5f);

			              gameObject.SetActive(true);
			              transform.position = initPos;
			              // After the reparent call, OnReleased runs release handling at the start
			              // position.
			              SetParent();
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
