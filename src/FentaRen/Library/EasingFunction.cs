using UnityEngine;

namespace FentaRen.Library
{
    /// <summary>
    /// Easing curves: each gives the value between start and end at progress value (0 to 1;
    /// Linear holds at the end past 1).
    /// </summary>
    public static class EasingFunction
    {
        public delegate float Function(float start, float end, float value);

        public static float Linear(float start, float end, float value)
        {
            return start + (end - start) * Mathf.Clamp01(value);
        }

        public static float EaseOutCirc(float start, float end, float value)
        {
            value -= 1f;
            return start + (end - start) * Mathf.Sqrt(1f - value * value);
        }
    }
}
