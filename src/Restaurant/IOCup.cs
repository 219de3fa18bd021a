/*
 * Cup that starts on its empty sprite and can be dropped on the juice machine. filledCup swaps to
 * the filled sprite one second later and records the filled state. Init shows the filled sprite
 * again if that flag is already set when it runs.
 */
using System.Collections;
using System.Collections.Generic;
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IOCup : IOSimpleRes {
		            public Sprite empty;
		            public Sprite filled;
		            SpriteRenderer spriteRenderer;
		            bool glassFilled;

		            public override void Init() {
			              base.Init();
			              id = ID_Restaurant.CUP;
			              onReleaseFilter.AddInteractors(ID_Restaurant.JUICE_MACHINE);
			              spriteRenderer = GetComponent<SpriteRenderer>();
			              spriteRenderer.sprite = empty;
			              groundHitClip =	Resources.Load<AudioClip>("Audio/ceramic_impact");

			              if(glassFilled) {
				                spriteRenderer.sprite = filled;
			              }
		            }

		            public void filledCup() {
			              // The coroutine runs on this object, so disabling the cup before the
			              // second passes leaves it empty.
			              StartCoroutine(waitTillFilled());
		            }

		            private IEnumerator waitTillFilled() {
			              yield return new WaitForSeconds(1f);
			              spriteRenderer.sprite = filled;
			              glassFilled = true;
		            }
	            }
}
