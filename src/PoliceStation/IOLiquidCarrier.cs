/*
 * A base for objects that take a liquid colour from an ILiquidFiller. FillLiquid accepts one
 * filler at a time and starts a countdown. If the filler's entity keeps overlapping this object
 * until waitTime runs out, the optional filler sprite takes the filler's liquid colour. The filler
 * reference is cleared whether the fill completes or is broken off.
 */
using PoliceStation.Core.Enitites;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PoliceStation
{
    public class IOLiquidCarrier : IOSimple
    {
        SpriteRenderer filler;
        protected ILiquidFiller liquidFiller;

        public override void Init()
        {
            base.Init();
            var fillerChild = transform.Find("filler");
            // The filler child is optional. Without it, fills still run but change nothing
            // visible.
            filler = fillerChild ? fillerChild.GetComponent<SpriteRenderer>() : null;
            if (filler)
            {
                // Transparent black is the empty colour that IOGlass tests for.
                filler.color = new Color(0, 0, 0, 0f);
            }
        }

        public void FillLiquid(ILiquidFiller liquidFiller, float waitTime = 1)
        {
            // Ignores a call while a fill is running, or one with no filler.
            if (this.liquidFiller != null || liquidFiller == null)
                return;
            this.liquidFiller = liquidFiller;
            StartCoroutine(FillLiquidCoroutine(waitTime));
        }

        IEnumerator FillLiquidCoroutine(float waitTime)
        {
            // A waitTime of zero or less skips the loop and colours at once. For example, a
            // waitTime of 1 at a frame time of 0.02 takes about 50 overlap checks.
            while (waitTime > 0)
            {
                // Losing the overlap, or losing the filler, cancels with no colour change.
                if (liquidFiller == null || !liquidFiller.GetEntity().IsOverlapAABB(this))
                {
                    liquidFiller = null;
                    yield break;
                }

                waitTime -= Time.deltaTime;
                yield return null;
            }

            if (filler)
            {
                filler.color = liquidFiller.GetLiquidColor();
            }

            liquidFiller = null;
        }
    }
}
