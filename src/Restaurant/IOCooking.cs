/*
 * Bare interactive object whose Init does nothing and which accepts every item handed to it
 * without acting on it.
 */
using Restaurant.Core.Enitites;
using UnityEngine;

namespace Restaurant {
	           public class IOCooking : IObject {

                 public override void Init() {

		            }

		            public override bool OnHandleInteractee(IObject interactee) {
                        return true;
		             
		             }


            }
}
