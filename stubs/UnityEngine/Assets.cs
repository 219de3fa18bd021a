// Stand-in for the Unity engine: assets. Resources.Load gives what the host registered; a sprite or
// clip that nobody registered is a blank placeholder named by its path (the art is missing).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // The host's part: the object that Load(name) returns.
        internal static void Register(string name, GameObject prefab)
        {
            assets[name] = prefab;
            foreach (GameObject go in prefab.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject))
            {
                go.inScene = false;
            }
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out Object asset))
            {
                if (type.IsInstanceOfType(asset))
                {
                    return asset;
                }
                return typeof(Component).IsAssignableFrom(type) ? ((GameObject)asset).GetComponent(type) : null;
            }
            return Blank(path, type);
        }

        // Every live object of that type, in the scene or not, active or not.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            Engine.objects.SelectMany(o => o.components.OfType<T>()).ToArray();

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            Object[] found = Engine.objects.SelectMany(o => o.components.Where(type.IsInstanceOfType)).ToArray();
            Array typed = Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return (Object[])typed;
        }

        internal static Object Blank(string path, Type type)
        {
            if (type == typeof(Sprite) || type == typeof(AudioClip))
            {
                Object blank = (Object)Activator.CreateInstance(type);
                blank.name = path;
                return blank;
            }
            return null;
        }
    }
}
