/*
 * Cabbage item with the same lifecycle as the other whole vegetables. It stores its start position
 * and may be dropped on a plate, knife, chopping pad or stand mic. Trash and consume both hide it
 * for five seconds before restoring it. The chopping pad toggles isSliceable while the cabbage
 * sits on it.
 */
using System.Collections;
using System.Collections.Generic;
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IOCabbage : IOEatable {
		            public bool isSliceable;

		            Vector3 initPos;
		            public override void Init() {
			              base.Init();
			              id = ID_Restaurant.CABBAGE;
			              onReleaseFilter.AddInteractors(ID_Restaurant.PLATE, ID_Restaurant.KNIFE,
				                ID_Restaurant.CHOPPINGPAD, ID.STAND_MIC);

			              initPos = transform.position;
		            }

		            public override IEnumerator ResetPosition() {
			              // Pushed to y -25 and z 10 at once; x is kept.
			              Position = new Vector3(Position.x, -25f, 10f);

			              yield return new WaitForSeconds(5f);

			              gameObject.SetActive(true);
			              transform.position = initPos;
			              SetParent();
			              // Release handling runs again at the restored start point.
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
