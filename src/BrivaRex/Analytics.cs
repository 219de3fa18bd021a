/*
 * Passes each event name and its parameters on to AnalyticsBackend unchanged.
 */
namespace BrivaRex
{
    public class Analytics
    {
        public void LogEvent(string name, params string[] parameters)
        {
            AnalyticsBackend.AnalyticsBackend.LogEvent(name, parameters);
        }
    }
}
