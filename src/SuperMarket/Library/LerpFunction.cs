using System;
using SuperMarket.Core.Enitites;
using UnityEngine;

namespace SuperMarket.Library
{
    /// <summary>
    /// How IObject.MoveTo travels: the curve, the progress added each step, the wait between
    /// steps (null: one frame), whether the ground-hit sound plays, and what runs at the end.
    /// </summary>
    public class LerpFunction
    {
        public EasingFunction.Function function = EasingFunction.Linear;
        public float step;
        public WaitForSeconds wait;
        public bool playGroundHitSound;
        public Action<IObject> OnFinish;

        public static LerpFunction GetLerpFunction(EasingFunction.Function function, float step)
        {
            return new LerpFunction { function = function, step = step };
        }

        /// <summary>
        /// A drop that bounces on landing, with the ground-hit sound, in half a second.
        /// </summary>
        public static LerpFunction GetGroundHitFunction()
        {
            return new LerpFunction { function = EasingFunction.EaseOutBounce, step = Time.deltaTime * 2f, playGroundHitSound = true };
        }
    }
}
