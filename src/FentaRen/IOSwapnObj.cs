/*
 * A spawned object with id 13 that accepts id 20 on release and destroys itself when trashed.
 */
using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen
{
	public class IOSwapnObj: IOSimple
	{
		public override void Init()
		{
			base.Init();
			id = 13;

			onReleaseFilter.AddInteractors(20);
		}

		public override bool OnTrashed()
		{
			Destroy(gameObject);
			return true;

		}
	}
}
