/*
 * Handles a food item that can be combined with another preparable and then produce new food. Init
 * records the start position, and ResetPosition later brings the item back there. PrepareFood
 * sends both items off-screen through ResetPosition and shows smoke and sound through
 * FoggAnimation. It then creates the new food from a Resources prefab and places it under the
 * given parent. ProcessPreparables returns false here and is virtual, so subclasses can override
 * it.
 */
using Restaurant.Core.Enitites;
using Restaurant.Core.Systems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Restaurant {
	public class IOPreparable : IOEatable {
		[HideInInspector]
		public bool isSliceable;
		[HideInInspector]
		public Vector3 initPos;
		public string slicedPrefabName;
		Animator foodMakingSmoke;
		AudioClip foodAudioClip;

		public override void Init() {
			base.Init();
			id = 0x1402;
			onReleaseFilter.AddInteractors(new int[]
				{
					0x1400,0x1402
			});
			// The position saved here is where ResetPosition puts the item back after it is
			// trashed or used.
			initPos = Position;
			foodAudioClip = Resources.Load<AudioClip>("Audio/FoodMakingSound");
		}
		public override bool OnHandleInteractee(IObject interactee) {
			// Only another IOPreparable is taken, and it becomes this object's child; anything
			// else is refused with false.
			if(interactee as IOPreparable != null) {
				interactee.SetParent(this);
				return true;
			}
			return false;
		}

		public override void OnConsume() {
			OnTrashed();
		}

		public override bool OnTrashed() {
			StartCoroutine(ResetPosition());
			return true;
		}

		/// <summary>
		/// Returns false for any input here.
		/// </summary>
		public virtual bool ProcessPreparables(List<IOPreparable> preparables, Vector3 baseLine, IEntity parent = null, float inc = 0.5f) {
			return false;
		}

		/// <summary>
		/// Moves the item far below the scene (y -25, z 10) and waits 5 seconds. It then
		/// reactivates it, returns it to initPos, detaches it and runs OnReleased.
		/// </summary>
		public override IEnumerator ResetPosition() {
			Position = new Vector3(Position.x, -25, 10);
			yield return new WaitForSeconds(5);
			gameObject.SetActive(true);
			transform.position = initPos;
			SetParent(null);
			OnReleased();
		}

		public IEnumerator PrepareFood(string foodName,Vector3 spawnPos, IOPreparable interactee, IEntity parent = null) {
			Debug.Log("prepare food parent = " + parent);
			// Both ingredients start their own reset coroutines, so they disappear now and return
			// to their start positions 5 seconds later.
			StartCoroutine(interactee.ResetPosition());
			StartCoroutine(ResetPosition());
			FoggAnimation(spawnPos, parent);
			var goIngredients = Instantiate(Resources.Load<GameObject>(foodName));
			var ingredient = goIngredients.GetComponent<IOFood>();
			ingredient.isCreated = true;
			// The new food is first parented under the iSystem transform and registered with
			// SetISystem, then reparented to the given parent.
			ingredient.transform.SetParent(iSystem.transform);
			ingredient.SetISystem();		
			ingredient.SetParent(parent);
			ingredient.LocalPosition = spawnPos;
			// The smoke is hidden after 2 seconds, which is earlier than the 5-second reset of the
			// ingredients.
			yield return new WaitForSeconds(2);
			foodMakingSmoke.gameObject.SetActive(false);


		}

		private void FoggAnimation(Vector3 baseLine, IEntity parent) {
			// The smoke animator is created on the first call and reused afterwards.
			if(!foodMakingSmoke) {
				foodMakingSmoke = Instantiate(Resources.Load<Animator>("foodmakingSmoke"));
			}
			foodMakingSmoke.gameObject.SetActive(true);
			foodMakingSmoke.Play("foodmakingSmoke");
			PlaySound(foodAudioClip, true);
			// With a parent, baseLine is a local offset in the parent's space. Without one, the
			// smoke is parented to this object but baseLine is used as a world position.
			if(parent) {
				foodMakingSmoke.transform.parent = parent.transform;
				foodMakingSmoke.transform.localPosition = baseLine;
			} else {
				foodMakingSmoke.transform.parent = transform;
				foodMakingSmoke.transform.position = baseLine;
			}

		}


	}
}
