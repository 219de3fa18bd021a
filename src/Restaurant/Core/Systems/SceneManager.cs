using UnityEngine;

namespace Restaurant.Core.Systems
{
    public static class SceneManager
    {
        /// <summary>
        /// Makes the given room the active one and deactivates every other.
        /// </summary>
        public static void SetScene(InteractiveSystem system)
        {
            foreach (InteractiveSystem room in Resources.FindObjectsOfTypeAll<InteractiveSystem>())
            {
                room.gameObject.SetActive(room == system);
            }
        }
    }
}
