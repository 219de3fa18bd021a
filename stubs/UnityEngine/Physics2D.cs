// Stand-in for the Unity engine: 2D box colliders and their overlaps. Inactive objects and disabled
// colliders take no part; overlaps come back front-most (smallest z) first.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;

        public Vector3 center => (min + max) * 0.5f;
        public Vector3 size => max - min;
    }

    public struct ContactFilter2D
    {
        public bool useTriggers;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) => int.TryParse(layerName.Substring(layerName.LastIndexOf('_') + 1), out int layer) ? layer : -1;
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal abstract Vector2 Size { get; }

        internal bool Takes => enabled && !destroyed && gameObject.activeInHierarchy && gameObject.inScene;

        public Bounds bounds
        {
            get
            {
                Vector2 half = Size * 0.5f;
                Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
                foreach (Vector2 corner in new[] { new Vector2(-half.x, -half.y), new Vector2(half.x, -half.y), new Vector2(-half.x, half.y), new Vector2(half.x, half.y) })
                {
                    Vector3 p = transform.TransformPoint(offset + corner);
                    min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), p.z);
                    max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), p.z);
                }
                return new Bounds { min = min, max = max };
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            if (!Takes)
            {
                return false;
            }
            Vector3 local = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z)) - (Vector3)offset;
            return System.Math.Abs(local.x) <= Size.x / 2f && System.Math.Abs(local.y) <= Size.y / 2f;
        }

        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            if (!Takes)
            {
                return 0;
            }
            Bounds a = bounds;
            List<Collider2D> hits = GameObject.SceneObjects.SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c != this && c.Takes && Overlap(a, c.bounds))
                .OrderBy(c => c.transform.position.z).Take(results.Length).ToList();
            hits.CopyTo(results);
            return hits.Count;
        }

        private static bool Overlap(Bounds a, Bounds b) => a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 Size => size;
    }
}
