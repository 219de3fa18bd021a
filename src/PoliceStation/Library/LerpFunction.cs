using UnityEngine;

namespace PoliceStation.Library
{
    /// <summary>
    /// How IObject.MoveTo travels: the curve, the progress added each frame and whether the
    /// ground-hit sound plays.
    /// </summary>
    public class LerpFunction
    {
        public EasingFunction.Function function = EasingFunction.Linear;
        public float step;
        public bool playGroundHitSound;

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
