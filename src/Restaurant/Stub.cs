/*
 * Static helper that forwards an analytics event, prefixing its name with "Restaurant: " and
 * passing the parameters through unchanged.
 */
using System;
using Restaurant.Core.Enitites.Character;
using UnityEngine;

namespace Restaurant {
            public static class Stub {

            	public static void LogEvent(String name, params String[] parameters) {
			              BrivaRex.PluginManager.Instance.analytics.LogEvent("Restaurant: " + name, parameters);
		    }
            }
    }
