using UnityEngine;

namespace PoliceStation.Library
{
    /// <summary>
    /// Easing curves: each gives the value between start and end at progress value (0 to 1;
    /// Linear and EaseOutBounce hold at the end past 1).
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

        /// <summary>
        /// Reaches the end first at 1/2.75 of the way, then bounces back twice, lower each time.
        /// </summary>
        public static float EaseOutBounce(float start, float end, float value)
        {
            float k;
            value = Mathf.Clamp01(value);
            if (value < 1f / 2.75f)
            {
                k = 7.5625f * value * value;
            }
            else if (value < 2f / 2.75f)
            {
                value -= 1.5f / 2.75f;
                k = 7.5625f * value * value + 0.75f;
            }
            else if (value < 2.5f / 2.75f)
            {
                value -= 2.25f / 2.75f;
                k = 7.5625f * value * value + 0.9375f;
            }
            else
            {
                value -= 2.625f / 2.75f;
                k = 7.5625f * value * value + 0.984375f;
            }
            return start + (end - start) * k;
        }
    }
}
