/*
 * Unity component whose Start and Update are empty, so it has no behaviour of its own.
 */
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IODiscoLight : MonoBehaviour {

		            void Start() {
		            }

		            void Update() {
		            }
	            }
}
