// Stand-in for the Unity engine: Application, SystemInfo (read off this machine) and Debug, which
// prints to standard output.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public enum DeviceType { Desktop }

    public static class Application
    {
        /// <summary>
        /// productName and internetReachability are fixed, writable fields here; in Unity both are
        /// read-only properties, read from the player settings and from the device's current
        /// network.
        /// </summary>
        public static string productName = "Game";

        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class SystemInfo
    {
        public static string deviceModel => Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static string processorType => RuntimeInformation.ProcessArchitecture + " x" + Environment.ProcessorCount;
        public static string graphicsDeviceName => "Null Device";
        public static int graphicsMemorySize => 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
    }
}
