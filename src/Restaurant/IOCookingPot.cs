/*
 * Cooking pot that may be dropped on a stove or forbidden area. It exposes start and stop calls
 * that switch its animator state and its attached audio source together.
 */
using Restaurant.Core.Enitites;
using UnityEngine;


namespace Restaurant {
	            public class IOCookingPot : IOSimple {
		            private Animator animator;
		            private AudioSource clip;

		            public override void Init() {
			              base.Init();
			              id = ID_Restaurant.COOKING_POT;

			              onReleaseFilter.AddInteractors(ID_Restaurant.STOVE, ID.FORBIDDEN_AREA);
			              animator = GetComponent<Animator>();
			              clip = GetComponent<AudioSource>();
		            }

		            /// <summary>
		            /// Requires Init to have run, since animator and clip are fetched there.
		            /// </summary>
		            public void StartCookingAnimation() {
			              animator.Play("CoockingPotAnimation");
			              clip.Play();
		            }

		            public void StopCookingAnimation() {
			              animator.Play("Idle");
			              clip.Stop();
		            }
	            }
}
