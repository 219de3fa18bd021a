/*
 * A held object that turns to `degree` (default -90) when selected. It can return to 0 degrees on
 * release or when a handler takes it. It places itself on a surface using the height cached in
 * Init, and on trash it is destroyed or regenerated at its Init parent and position.
 */
using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen
{
	public class IOSimpleDegree : IOSimple
	{
		public int degree = -90;
		private float height;

		public bool onReleaseGetOrigPos;

		public bool isDustBin;

		public bool isNotCreated;

		private Transform origParent;
		private Vector3 origPos;

		public override void Init()
		{
			base.Init();
			// Height is read once, so later size changes do not affect PositionAfterSettingBottom.
			height = Height;
			origPos = LocalPosition;
			origParent = transform.parent;

			if (isDustBin)
			{
				onReleaseFilter.AddInteractors(20);
			}

		}



		protected override void OnSelected()
		{
			base.OnSelected();
			transform.eulerAngles = new Vector3(0, 0, degree);
		}

		public override Vector3 PositionAfterSettingBottom(float bottomInWorld)
		{
			Vector3 pos = transform.position;
			// For a bottom of 1, a height of 2 and a collider offset y of 0.25, y = 1 + 1 - 0.25 =
			// 1.75.
			pos.y = bottomInWorld + height / 2 - MainCollider.offset.y;
			return pos;
		}

		public override void OnReleased()
		{
			base.OnReleased();

			if (onReleaseGetOrigPos)
			{
				transform.eulerAngles = new Vector3(0, 0, 0);
			}
		}

		public void OnHandleByHandler()
		{
			transform.eulerAngles = new Vector3(0, 0, 0);
		}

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
