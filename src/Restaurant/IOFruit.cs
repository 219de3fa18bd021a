/*
 * Fruit item with a juice colour and an optional sliced prefab name. It can go to the mixer pot,
 * stand mic, chopping pad, plate or speaker. The chopping pad takes it only when slicedPrefabName
 * is non-empty. Trash and consume both hide it and return it to its start after five seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Restaurant.Core.Enitites;
using UnityEngine;
using Random = UnityEngine.Random;


namespace Restaurant {

	            public class IOFruit : IOEatable {
		            /// <summary>
		            /// Not read in this class.
		            /// </summary>
		            public Color fruitJuiceColor;
		            [HideInInspector]
		            public bool isSliceable;
		            public string slicedPrefabName;

		            private Vector3 initPos;
		            public override void Init() {
			              base.Init();
			              id = ID_Restaurant.FRUIT;
			              onReleaseFilter.AddInteractors(ID_Restaurant.MIXERPOT, ID.STAND_MIC, ID_Restaurant.CHOPPINGPAD,
				                ID_Restaurant.PLATE, ID.SPEAKER);

			              initPos = transform.position;
		            }

		            /// <summary>
		            /// Only sets the inherited isStatic flag and logs the value.
		            /// </summary>
		            public void SetStatic(bool status) {
			              isStatic = status;
			              print("static called " + status.ToString());
		            }

		            public override IEnumerator ResetPosition() {
			              // Hidden at y -25 and z 10 with x unchanged until the wait ends.
			              Position = new Vector3(Position.x, -25f, 10f);

			              yield return new WaitForSeconds(5f);

			              gameObject.SetActive(true);
			              transform.position = initPos;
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
