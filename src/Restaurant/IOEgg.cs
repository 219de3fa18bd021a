/*
 * Egg item that can be dropped on the stove pot or stand mic. It stores its scene start position.
 * When trashed or consumed, it drops out of view for five seconds and then returns there.
 */
using System.Collections;
using System.Collections.Generic;
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IOEgg : IOEatable {
		            Vector3 initPos;
		            public override void Init() {
			              base.Init();
			              id = ID_Restaurant.EGG;
			              onReleaseFilter.AddInteractors(ID_Restaurant.STOVEPOT,ID.STAND_MIC);

			              initPos = transform.position;
		            }

		            public override IEnumerator ResetPosition() {
			              // y -25 and z 10 hide it during the wait while x is unchanged.
			              Position = new Vector3(Position.x, -25f, 10f);

			              yield return new WaitForSeconds(5f);

			              gameObject.SetActive(true);
			              transform.position = initPos;
			              SetParent();
			              // Release handling runs again at the restored position.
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
