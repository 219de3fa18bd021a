// Stand-in for the Unity engine: the part of the player that the host drives. It keeps the scene's
// objects, sends the messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable,
// OnDestroy) by name as Unity does, runs coroutines and destroys objects at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object target, float at)> toDestroy = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool loaded;

        // A fresh, empty scene.
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            toStart.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            loaded = false;
            Time.frameCount = 0;
            Resources.assets.Clear();
            Input.Reset();
            Random.Seed(0);
        }

        // The scene load: every field is set; Awake and OnEnable on every active object, then Start.
        public static void LoadScene()
        {
            loaded = true;
            foreach (GameObject go in GameObject.SceneObjects.Where(o => o.activeInHierarchy))
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    Awaken(mb);
                }
                go.components.OfType<AudioSource>().ToList().ForEach(a => a.Activated(true));
            }
            RunStarts();
        }

        public static void Frame()
        {
            RunStarts();
            Time.frameCount++;
            Input.NextFrame();
            // Exactly one FixedUpdate per frame, just before Update; Unity runs FixedUpdate on its
            // own fixed time step, which can mean none or several in one frame.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            // A coroutine started during this frame's Update that yields null steps again here in
            // the same frame; in Unity it resumes only in the next frame.
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && c.Ready())
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            Broadcast("LateUpdate");
            foreach ((Object target, float at) in toDestroy.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                toDestroy.RemoveAll(d => d.target == target);
                DestroyNow(target);
            }
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Live().ToList())
            {
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    Send(mb, message);
                }
            }
        }

        private static IEnumerable<MonoBehaviour> Live() =>
            objects.Where(o => o.inScene && !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());

        private static void RunStarts()
        {
            while (toStart.Count > 0)
            {
                MonoBehaviour mb = toStart[0];
                toStart.RemoveAt(0);
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        private static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed)
            {
                return;
            }
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy)
            {
                Send(mb, "OnEnable");
                toStart.Add(mb);
            }
        }

        private static bool Running(GameObject go) => loaded && go.inScene && !go.destroyed;

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && Running(c.gameObject) && c.gameObject.activeInHierarchy)
            {
                Awaken(mb);
            }
        }

        internal static void Instantiated(GameObject copy)
        {
            if (Running(copy) && copy.activeInHierarchy)
            {
                foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>())
                {
                    Awaken(mb);
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (!Running(go) || wasActive == go.activeInHierarchy)
            {
                return;
            }
            foreach (AudioSource audio in go.GetComponentsInChildren<AudioSource>(true))
            {
                audio.Activated(audio.gameObject.activeInHierarchy);
            }
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (wasActive && mb.awoken && mb.enabled)
                {
                    Send(mb, "OnDisable");
                }
                else if (!wasActive && mb.gameObject.activeInHierarchy)
                {
                    if (!mb.awoken)
                    {
                        Awaken(mb);
                    }
                    else if (mb.enabled)
                    {
                        Send(mb, "OnEnable");
                        toStart.Add(mb);
                    }
                }
            }
            if (wasActive)
            {
                foreach (Coroutine c in coroutines.Where(c => !c.owner.gameObject.activeInHierarchy).ToList())
                {
                    StopCoroutine(c);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && Running(b.gameObject) && b.gameObject.activeInHierarchy)
            {
                Send(mb, b.enabled ? "OnEnable" : "OnDisable");
                if (b.enabled)
                {
                    toStart.Add(mb);
                }
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target is null)
            {
                return;
            }
            toDestroy.Add((target, Time.time + delay));
        }

        private static void DestroyNow(Object target)
        {
            if (!Object.Alive(target))
            {
                return;
            }
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToList())
                {
                    DestroyComponent(c);
                }
                go.transform.SetParent(null, false);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (target is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else
            {
                target.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && Running(c.gameObject))
            {
                if (mb.isActiveAndEnabled)
                {
                    Send(mb, "OnDisable");
                }
                Send(mb, "OnDestroy");
            }
            if (c is MonoBehaviour owner)
            {
                StopCoroutines(owner);
            }
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            c.Step();
            if (!c.done)
            {
                coroutines.Add(c);
            }
            return c;
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (c != null)
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner).ToList())
            {
                StopCoroutine(c);
            }
        }

        // Calls a message by name, private ones too, as Unity does; an exception is logged and the frame goes on.
        internal static object Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                object result = method.Invoke(target, args);
                // Any message whose method returns an IEnumerator runs as a coroutine here, Update
                // included; Unity does this only for some messages, such as Start, and not for
                // Update.
                if (result is IEnumerator routine && target is MonoBehaviour mb)
                {
                    return mb.StartCoroutine(routine);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        internal static int frameCount;

        /// <summary>
        /// deltaTime is always 1/60 s and time is frames times 1/60, so 300 frames make about 5 s
        /// of game time however long they took; in Unity both follow the time that actually passes.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        public static float time => frameCount * Engine.FrameTime;
    }
}
