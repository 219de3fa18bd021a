using UnityEngine;

namespace SuperMarket.Core.Systems
{
    /// <summary>
    /// Knows the floor that is shown; it runs what must outlive a floor's switch.
    /// </summary>
    public class SceneManager : MonoBehaviour
    {
        private static SceneManager instance;

        public InteractiveSystem currentISystem;

        public static SceneManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("SceneManager").AddComponent<SceneManager>();
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes the given floor the active one and deactivates every other.
        /// </summary>
        public static void SetScene(InteractiveSystem system)
        {
            foreach (InteractiveSystem floor in Resources.FindObjectsOfTypeAll<InteractiveSystem>())
            {
                floor.gameObject.SetActive(floor == system);
            }
            Instance.currentISystem = system;
        }
    }
}
