// Stand-in for the analytics backend: each event is printed on one line, with its parameters.
using System;

namespace AnalyticsBackend
{
    public static class AnalyticsBackend
    {
        public static void LogEvent(string name, string[] parameters)
        {
            Console.WriteLine("Analytics: " + name + (parameters.Length > 0 ? " | " + string.Join(" | ", parameters) : ""));
        }
    }
}
