/*
 * Pressing creates a copy of swapnObj at this object's local origin. The copy is prepared through
 * SetISystem and OnReleased, then the press is forwarded to it. The pointer then acts on the copy,
 * and this method returns what the copy returns.
 */
using FentaRen.Core.Enitites;
using FentaRen.Core;
using UnityEngine;

namespace FentaRen
{
	public class IOTapSwapner: IObject
	{
		public GameObject swapnObj;

		public override void Init()
		{
			id = 8;

			onReleaseFilter.AddInteractors(3,9,5,7,101);
		}

		public override IObject OnPointerDown(Vector2 worldPos, int pointerId)
		{
			GameObject obj =(GameObject) Instantiate(swapnObj, Vector3.zero, Quaternion.identity,transform);
			// The prefab must carry an IOSwapnObj, or the following lines throw.
			IOSwapnObj objScript = obj.GetComponent<IOSwapnObj>();

			objScript.transform.parent = transform;
			objScript.transform.localPosition = Vector3.zero;
			objScript.SetISystem();
			objScript.OnReleased();
			return objScript.OnPointerDown(worldPos, pointerId);
		}


	}
}
