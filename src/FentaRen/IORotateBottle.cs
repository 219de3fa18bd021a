/*
 * A held pouring object. Init must run first: it builds a hidden waterfall, a looping pour sound
 * and a small lid trigger at lidPosition. While the pointer holds the object, each IUpdate reads
 * the entities that overlap the lid. An IOLiquidCarrier there tilts the object to 120 degrees,
 * turns on the waterfall and sound, and receives FillLiquid. Other overlaps count toward dropping
 * back to a 20-degree tilt. Releasing restores the start rotation, and trashing destroys or
 * regenerates the object depending on isNotCreated.
 */
using FentaRen.Core.Enitites;
using System.Collections.Generic;
using UnityEngine;

namespace FentaRen
{
	public class IORotateBottle : IOSimple, ILiquidFiller
	{
		public Color liquidColor;
		public Vector3 lidPosition;

		public float waterFallZ;

		public Vector3 flowAnimation;
		private Quaternion startRotation;
		private Vector3 rotate;
		private GameObject waterFall;
		private IOLiquidCarrier liquidCarrier;
		/// <summary>
		/// Overlap buffer reused on every query, so at most 50 overlaps are seen per IUpdate.
		/// </summary>
		private Collider2D[] collidersC = new Collider2D[50];
		private BoxCollider2D lidCollider;
		private Transform lidTransform;
		/// <summary>
		/// Left at its defaults apart from useTriggers, which Init sets to true so trigger
		/// colliders are also returned.
		/// </summary>
		private ContactFilter2D contactFilterC;
		private int counter;
		private GameObject soundObj;

		private GameObject bottlegameobject;
		private Transform origParent;
		private Vector3 origPos;

		public bool isDustBin;
		public bool isNotCreated;
		/// <summary>
		/// Set on pointer down and cleared on pointer up; IUpdate only polls the lid while it is
		/// true.
		/// </summary>
		private bool selected;


		public override void Init()
		{
			base.Init();

			onReleaseFilter.AddInteractors(24,5);

			startRotation = transform.rotation;
			waterFall = Instantiate(Resources.Load<GameObject>("waterfall"));
			waterFall.transform.parent = transform;
			waterFall.SetActive(false);
			waterFall.transform.Rotate(new Vector3(0, 0, waterFallZ));

			bottlegameobject = new GameObject("LidCollider");
			lidCollider = bottlegameobject.gameObject.AddComponent<BoxCollider2D>();
			lidCollider.size = new Vector2(0.2f, 0.2f);
			bottlegameobject.transform.parent = transform;
			bottlegameobject.transform.localPosition = lidPosition;
			contactFilterC.useTriggers = true;
			bottlegameobject.SetActive(true);
			// The local position and parent as they are at Init are what Regenerate receives on
			// trash.
			origPos = LocalPosition;
			origParent = transform.parent;

			if (isDustBin)
			{
				// A dust bin also takes id 20 on release, on top of the ids registered above.
				onReleaseFilter.AddInteractors(20);
			}

			soundObj = CreateChildSound();
			soundObj.SetActive(false);
			
		}

		public override void IUpdate()
		{
			base.IUpdate();
			if (selected)
			{

				foreach (var i in GetInteractors())
				{
					// The field is overwritten for each interactor, so after the loop it holds the
					// last one checked.
					liquidCarrier = i as IOLiquidCarrier;

					if (liquidCarrier)
					{
						waterFall.SetActive(true);
						soundObj.SetActive(true);
						// Quaternion.Euler gives an absolute rotation, so repeated frames do not
						// add up the tilt.
						transform.rotation = Quaternion.Euler(0, 0, 120);
						liquidCarrier.FillLiquid(this, 1f);
						counter = 0;
					}
					else
					{
						// The counter grows once per non-carrier entity, not once per frame, and
						// resets whenever a carrier is found. Three such entities over 17 updates
						// reach 51 and bring the 20-degree tilt back.
						if (++counter > 50)
						{
							waterFall.SetActive(false);
							transform.rotation= Quaternion.Euler(0,0,20);
							soundObj.SetActive(false);
						}
					}
				}
			}
		}


		public override IObject OnPointerDown(Vector2 worldPoint, int pointerId)
		{
			selected = true;
			if (base.OnPointerDown(worldPoint, pointerId)!=null)
			{
				bottlegameobject.SetActive(true);
				waterFall.transform.parent = transform;
				// The waterfall is re-parented and moved to the flowAnimation offset on every
				// press.
				waterFall.transform.localPosition= flowAnimation;
				transform.rotation = Quaternion.Euler(0, 0, 20);
				return this;
			}

			return null;
		}


		public override IObject OnPointerUp(Vector2 worldPoint, int pointerId)
		{
			selected = false;
			if (base.OnPointerUp(worldPoint, pointerId)!=null)
			{
				bottlegameobject.SetActive(false);
				waterFall.SetActive(false);
				soundObj.SetActive(false);
				// startRotation is captured once in Init, so any rotation changed after Init is
				// lost here.
				transform.rotation = startRotation;
				return this;
			}

			return null;
		}

		public IEntity GetEntity()
		{
			return this;
		}

		public Color GetLiquidColor()
		{
			return liquidColor;
		}

		private GameObject CreateChildSound()
		{
			GameObject obj = new GameObject("Sound");
			AudioSource myAudioSource = obj.AddComponent<AudioSource>();
			myAudioSource.clip = Resources.Load<AudioClip>("Audio/WaterPour");
			myAudioSource.loop = true;
			myAudioSource.playOnAwake = true;
			obj.transform.parent = transform;
			
			return obj;
		}
	

		IEnumerable<IEntity> GetInteractors()
		{
			// OverlapCollider returns how many slots it filled, capped at the buffer length.
			int hitCount = lidCollider.OverlapCollider(contactFilterC, collidersC);

			SortColliders(hitCount, collidersC);
			for (int i = 0; i < hitCount; i++)
			{
				// Colliders are matched to entities by instance id, and only non-null matches are
				// yielded, in buffer order.
				var p = iSystem.GetIEntityByInstanceId(collidersC[i].GetInstanceID());

				if (p)
				{
					yield return p;
				}
			}
		}


		/// <summary>
		/// Finds runs of neighbouring colliders whose z differs from the previous one by less than
		/// 0.07 and sorts each run by distance to the lid. The difference is signed, so a drop in z
		/// always joins a run. With z of 0, 0.05 and 0.3, indices 0 and 1 form a run and are
		/// sorted, while index 2 stays in place.
		/// </summary>
		void SortColliders(int count, Collider2D[] colliders)
		{
			float threshold = 0.07f;
			Vector2 interactorCenter = lidPosition;

			int start = -1, end = -1;
			for (int i = 1; i < count; i++)
			{
				if (colliders[i].transform.position.z - colliders[i - 1].transform.position.z < threshold)
				{
					if (start == -1)
					{
						start = i - 1;
					}
					end = i;
				}
				else if (start != -1)
				{
					SortList(colliders, start, end);
					start = end = -1;
				}
			}
			// Closes a run that reaches the last collider.
			if (start != -1)
			{
				SortList(colliders, start, end);
			}
		}


		/// <summary>
		/// Swap sort over the inclusive range from..to, nearest to the lid's world point first. It
		/// works in place on the shared buffer.
		/// </summary>
		void SortList(Collider2D[] colliders, int from, int to)
		{
			Vector3 lid = transform.TransformPoint(lidPosition);
			for (int i = from; i <= to; ++i)
			{
				for (int j = i + 1; j <= to; j++)
				{
					var iDist = (lid - colliders[i].transform.position).sqrMagnitude;
					var jDist = (lid - colliders[j].transform.position).sqrMagnitude;
					// After the inner loop, index i holds the nearest collider of i..to.
					if (jDist < iDist)
					{
						var temp = colliders[i];
						colliders[i] = colliders[j];
						colliders[j] = temp;
					}
				}
			}
		}


		/// <summary>
		/// In the editor, draws a red line one Width wide, centred on the lid.
		/// </summary>
		void OnDrawGizmosSelected()
		{
			Gizmos.color = UnityEngine.Color.red;
			Vector3 left = new Vector3(-Width * .5f + lidPosition.x, lidPosition.y, lidPosition.z);
			Vector3 right = new Vector3(Width * .5f + lidPosition.x, lidPosition.y, lidPosition.z);
			left = transform.TransformPoint(left);
			right = transform.TransformPoint(right);
			Gizmos.DrawLine(left, right);
		}


		/// <summary>
		/// Returns true in both branches.
		/// </summary>
		public override bool OnTrashed()
		{

			if (isNotCreated)
			{
				Destroy(gameObject);
				return true;
			}
			else
			{
				iSystem.StartCoroutine(Regenerate(origParent, origPos));
				return true;
			}
			
			
		}



	}
}
