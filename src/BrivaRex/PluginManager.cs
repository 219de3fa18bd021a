/*
 * Holds one analytics, localization, UI and resources object on a single component reached through
 * Instance, which makes a GameObject carrying it on first use; Awake makes the instance that woke
 * most recently the one returned.
 */
using BrivaRex.UI;
using UnityEngine;

namespace BrivaRex
{
    public class PluginManager : MonoBehaviour
    {
        private static PluginManager instance;

        public static PluginManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("PluginManager").AddComponent<PluginManager>();
                }

                return instance;
            }
        }

        public Analytics analytics = new Analytics();

        public Localization localization = new Localization();

        public UIManager ui = new UIManager();

        public PluginResources Resources = new PluginResources();

        void Awake()
        {
            instance = this;
        }
    }
}
