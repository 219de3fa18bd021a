/*
 * Transform and Vector3 helpers: name searches through the hierarchy, setting one vector axis, and
 * easing a vector axis by axis with a chosen curve.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SuperMarket.Library.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// The nearest descendant with that name, breadth first.
        /// </summary>
        public static Transform FindDeepChild(this Transform parent, string name)
        {
            // Breadth first: a whole level is checked before going deeper, so the shallowest match
            // wins. Parent itself is never compared.
            Queue<Transform> queue = new Queue<Transform>();
            queue.Enqueue(parent);
            while (queue.Count > 0)
            {
                // Iterating a Transform yields its direct children only.
                foreach (Transform child in queue.Dequeue())
                {
                    if (child.name == name)
                    {
                        return child;
                    }
                    queue.Enqueue(child);
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the path of child names down from parent; null if a step is missing.
        /// </summary>
        public static Transform FindByHierarchy(this Transform parent, params string[] path)
        {
            Transform current = parent;
            // The loop stops once a step returns null, and that null is returned. An empty path
            // gives back parent itself.
            for (int i = 0; i < path.Length && current; i++)
            {
                current = current.Find(path[i]);
            }
            return current;
        }

        public static Vector3 SetZ(this Vector3 vector, float z)
        {
            // Vector3 is a struct, so the caller's vector stays as it was and only the returned
            // copy changes.
            vector.z = z;
            return vector;
        }

        public static Vector3 Lerp(this Vector3 start, Vector3 end, float value, EasingFunction.Function function)
        {
            // The curve is applied per axis. For example, EaseInQuad from (0,0,0) to (4,8,0) at
            // 0.5 gives (1,2,0).
            return new Vector3(function(start.x, end.x, value), function(start.y, end.y, value), function(start.z, end.z, value));
        }
    }
}
