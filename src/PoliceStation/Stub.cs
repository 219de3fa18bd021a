/*
 * Sends named analytics events to the plugin manager's analytics service. Each name gets a "Police
 * Station: " prefix, and the parameters are passed on unchanged.
 */
namespace PoliceStation
{
    using PoliceStation.Core.Enitites.Character;
    using PoliceStation.Core.Enitites;
    using PoliceStation.Core;
    using UnityEngine.UI;
    using UnityEngine;

    public static class Stub
    {
        public static void LogEvent(string name, params string[] parameters)
        {
            BrivaRex.PluginManager.Instance.analytics.LogEvent("Police Station: " + name, parameters);
        }
    }
}
