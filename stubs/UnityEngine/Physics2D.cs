// Stand-in for the Unity engine: 2D box colliders and their overlaps. Inactive objects and disabled
// colliders take no part; overlaps come back front-most (smallest z) first.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;

        public Vector3 size => max - min;
    }

    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;

        public void SetLayerMask(LayerMask mask)
        {
            layerMask = mask;
            useLayerMask = true;
        }

        internal bool Takes(Collider2D c) => !useLayerMask || (layerMask.value & (1 << c.gameObject.layer)) != 0;
    }

    // Layers are named "Layer_<number>".
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>
        /// Only the digits after the last underscore count, so a built-in name such as Default
        /// gives -1 in this stub, whereas Unity maps it to 0.
        /// </summary>
        public static int NameToLayer(string layerName) => int.TryParse(layerName.Substring(layerName.LastIndexOf('_') + 1), out int layer) ? layer : -1;

        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | (1 << l));
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        // The colliders that the ray from origin crosses, nearest first; a hit's point is where the ray enters its box.
        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results)
        {
            List<(float distance, RaycastHit2D hit)> hits = new List<(float, RaycastHit2D)>();
            foreach (Collider2D c in GameObject.SceneObjects.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.Takes && contactFilter.Takes(c)))
            {
                Bounds b = c.bounds;
                float near = 0f, far = float.MaxValue;
                if (Slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far) && Slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far))
                {
                    hits.Add((near, new RaycastHit2D { collider = c, point = origin + direction * near }));
                }
            }
            List<RaycastHit2D> sorted = hits.OrderBy(h => h.distance).Select(h => h.hit).Take(results.Length).ToList();
            sorted.CopyTo(results);
            return sorted.Count;
        }

        private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = System.Math.Max(near, System.Math.Min(t1, t2));
            far = System.Math.Min(far, System.Math.Max(t1, t2));
            return near <= far;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal abstract Vector2 Size { get; }

        internal bool Takes => enabled && !destroyed && gameObject.activeInHierarchy && gameObject.inScene;

        internal override string Describe() => enabled ? null : "collider off";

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
            // The contactFilter argument is not applied here, so a layer mask does not narrow the
            // result as it does in Unity.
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
