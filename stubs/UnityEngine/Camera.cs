// Stand-in for the Unity engine: the orthographic camera, the screen and the touches that the host feeds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.SceneObjects
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        private float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        /// <summary>
        /// Maps screen to world only for an orthographic, unrotated camera that covers the whole
        /// screen; Unity's also applies the camera's rotation, projection and viewport rect.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable sizes here; Unity's Screen.width and Screen.height are read-only and
        /// report the actual window.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // The host queues what each finger does; every frame takes at most one step of each finger.
    public static class Input
    {
        private static readonly Dictionary<int, Queue<Touch>> queued = new Dictionary<int, Queue<Touch>>();
        private static readonly List<Touch> current = new List<Touch>();

        public static Touch[] touches => current.ToArray();

        internal static void Reset()
        {
            queued.Clear();
            current.Clear();
        }

        internal static void Feed(int fingerId, Vector2 screenPosition, TouchPhase phase)
        {
            if (!queued.TryGetValue(fingerId, out Queue<Touch> q))
            {
                queued[fingerId] = q = new Queue<Touch>();
            }
            q.Enqueue(new Touch { fingerId = fingerId, position = screenPosition, phase = phase });
        }

        internal static void NextFrame()
        {
            current.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < current.Count; i++)
            {
                Touch t = current[i];
                t.phase = TouchPhase.Stationary;
                current[i] = t;
            }
            foreach (KeyValuePair<int, Queue<Touch>> finger in queued)
            {
                if (finger.Value.Count == 0)
                {
                    continue;
                }
                Touch next = finger.Value.Dequeue();
                int i = current.FindIndex(t => t.fingerId == finger.Key);
                if (i < 0)
                {
                    current.Add(next);
                }
                else
                {
                    current[i] = next;
                }
            }
        }
    }
}
