namespace FentaRen
{
	public static class Stub
	{
		public static void LogEvent(string name, params string[] parameters)
		{
			// Every event name gets the "FentaRen: " prefix before it is logged.
			BrivaRex.PluginManager.Instance.analytics.LogEvent("FentaRen: " + name, parameters);
		}
	}
}
