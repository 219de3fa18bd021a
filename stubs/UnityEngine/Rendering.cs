// Stand-in for the Unity engine: what is drawn or played is recorded, not rendered: sprites,
// animator states, sounds, sorting groups. Gizmos draw nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;

        internal override string Describe() => "sprite " + (sprite ? sprite.name : "none") + (color != Color.white ? " " + color : "") + (enabled ? "" : " hidden");
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    // No controller is loaded: the state played, triggers and parameters are recorded; every state lasts 1 s.
    public class Animator : Behaviour
    {
        private string state = "Entry";
        private float stateStart;
        private readonly List<string> triggers = new List<string>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName)
        {
            state = stateName;
            stateStart = Time.time;
        }

        /// <summary>
        /// Triggers pile up and are never reset in this stub, unlike Unity, which clears a trigger
        /// once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);

        public void SetBool(string name, bool value) => bools[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = Time.time - stateStart };

        /// <summary>
        /// This is always false in this stub, unlike Unity, which returns true while a transition
        /// between states is running.
        /// </summary>
        public bool IsInTransition(int layerIndex) => false;

        internal override string Describe() => "animator " + state + string.Concat(bools.Select(b => " " + b.Key + "=" + b.Value))
            + (triggers.Count > 0 ? " triggered " + string.Join(",", triggers) : "");
    }

    // Each clip lasts 1 s unless it loops. Deactivating the object stops it; activating it plays the
    // clip again when playOnAwake is set.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;
        private bool playing;
        private float startTime;

        public bool isPlaying => clip && playing && isActiveAndEnabled && (loop || Time.time - startTime < 1f);

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop() => playing = false;

        internal void Activated(bool active)
        {
            if (!active)
            {
                Stop();
            }
            else if (playOnAwake && clip)
            {
                Play();
            }
        }

        internal override string Describe() => isPlaying ? "sound " + clip.name + (loop ? " looping" : " playing") + (volume < 1f ? " at volume " + volume.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) : "")
            : volume < 1f ? "volume " + volume.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) : null;
    }

    public class Mesh : Object
    {
        public Vector2[] uv = new Vector2[0];

        /// <summary>
        /// The vertices are dropped in this stub, unlike Unity, which stores them on the mesh; only
        /// the UVs are kept.
        /// </summary>
        public void SetVertices(List<Vector3> vertices) { }

        public void SetUVs(int channel, List<Vector2> uvs) => uv = uvs.ToArray();

        public void SetTriangles(int[] triangles, int submesh) { }

        public void UploadMeshData(bool markNoLongerReadable) { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();

        internal override string Describe() => "uv " + string.Join(" ", mesh.uv.Select(v => v.ToString()));
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}
