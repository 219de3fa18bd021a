namespace SuperMarket
{
    public static class Stub
    {
        public static void LogEvent(string name, params string[] parameters)
        {
            // Every event name gets the "Super Market: " prefix before it is logged.
            BrivaRex.PluginManager.Instance.analytics.LogEvent("Super Market: " + name, parameters);
        }
    }
}
