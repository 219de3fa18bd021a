/*
 * An item that takes on a liquid's color after a filler has overlapped it for long enough. Init
 * makes the child sprite named "filler" transparent. FillLiquid starts one fill at a time, and the
 * coroutine either tints that sprite or gives up.
 */
using System.Collections;
using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen
{
	public class IOLiquidCarrier : IOSimple
	{
		private SpriteRenderer filler;

		protected ILiquidFiller liquidFiller;

		public override void Init()
		{
			base.Init();

			Transform _filler = transform.Find("filler");
			filler = _filler ? _filler.GetComponent<SpriteRenderer>() : null;

			if (filler)
			{
				filler.color = new Color(0, 0, 0, 0);
			}
		}

		public void FillLiquid(ILiquidFiller liquidFiller, float waitTime = 1)
		{
			// The liquidFiller field is also the busy flag. It stays set until the coroutine ends,
			// so calls made during a fill are dropped.
			if (this.liquidFiller != null || liquidFiller == null)
			{
				return;
			}

			this.liquidFiller = liquidFiller;

			StartCoroutine(FillLiquidCoroutine(waitTime));
		}

		private IEnumerator FillLiquidCoroutine(float waitTime)
		{
			// Completes only if the filler overlaps this carrier on every frame for waitTime
			// seconds; separating cancels it.
			while (waitTime > 0)
			{
				if (liquidFiller == null || !liquidFiller.GetEntity().IsOverlapAABB(this))
				{
					// Clearing the field here lets a later FillLiquid start again.
					liquidFiller = null;
					yield break;
				}

				waitTime -= Time.deltaTime;
				yield return null;
			}

			if (filler)
			{
				// Without a "filler" child the fill still finishes, but nothing changes color.
				filler.color = liquidFiller.GetLiquidColor();
			}
			liquidFiller = null;
		}
	}
}
