/*
 * Generic food item with two trash paths. Food spawned at runtime, marked isCreated, is destroyed
 * outright. Scene food is regenerated at its original parent and local position by a coroutine run
 * on iSystem. slicedPrefabName decides whether the chopping pad takes it for slicing.
 */
using System.Collections;
using System.Collections.Generic;
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IOFood : IOEatable {
		            [HideInInspector]
		            public bool isSliceable;

		            [HideInInspector]
		            public bool isCreated;

		            public string slicedPrefabName;

		            Transform origParent;
		            Vector3 origPos;
		            private Vector3 initPos;
		            public override void Init() {
			              base.Init();
			              id = ID_Restaurant.FOOD;
			              onReleaseFilter.AddInteractors(ID_Restaurant.PLATE, ID.FORBIDDEN_AREA, ID_Restaurant.STOVEPOT,
				                ID_Restaurant.KNIFE, ID_Restaurant.CHOPPINGPAD, ID_Restaurant.OVEN, ID.STAND_MIC, ID.SPEAKER);

			              // Local position and parent are captured together, so regeneration can
			              // rebuild the food under the same parent at the same offset.
			              origPos = LocalPosition;
			              initPos = transform.position;
			              origParent = transform.parent;
		            }

		            public override void OnConsume() {
			              OnTrashed();
		            }

		            public override bool OnTrashed() {
			              if(isCreated) {
				                print("OnTrash Foodd ");
				                Destroy(gameObject);
				                return true;
			              }
			              // Started on iSystem rather than this object, so it keeps running even
			              // if this object is disabled or destroyed.
			              iSystem.StartCoroutine(Regenerate(origParent, origPos));
			              return true;
		            }

		            public void SetStatic(bool status) {
			              isStatic = status;
			              print("static called " + status.ToString());
		            }

		            /// <summary>
		            /// Same hide-and-return sequence as the whole vegetables: y -25 and z 10 for
		            /// five seconds, then back to initPos.
		            /// </summary>
		            public override IEnumerator ResetPosition() {
			              Position = new Vector3(Position.x, -25f, 10f);

			              yield return new WaitForSeconds(5f);

			              gameObject.SetActive(true);
			              transform.position = initPos;
			              SetParent();
			              OnReleased();
		            }
	            }
}
