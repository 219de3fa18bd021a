// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines, print).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectField;

        public GameObject gameObject { get => gameObjectField; internal set => gameObjectField = value; }

        public Transform transform => gameObjectField.transform;

        public override string name { get => gameObjectField.name; set => gameObjectField.name = value; }

        public string tag { get => gameObjectField.tag; set => gameObjectField.tag = value; }

        public Component GetComponent(Type type) => gameObjectField.GetComponent(type);

        public T GetComponent<T>() => gameObjectField.GetComponent<T>();

        public T GetComponentInParent<T>() => gameObjectField.GetComponentInParent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObjectField.GetComponentsInChildren<T>(includeInactive);

        // What the player's "show" prints of this component's recorded state; null when it shows nothing.
        internal virtual string Describe() => null;
    }

    public class Behaviour : Component
    {
        private bool enabledField = true;

        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField != value)
                {
                    enabledField = value;
                    Engine.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabledField && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        /// <summary>
        /// Starts even when the GameObject is inactive, where Unity logs an error and starts
        /// nothing. Only the Coroutine overload of StopCoroutine exists here.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(routine);

        public static void print(object message) => Debug.Log(message);
    }
}
