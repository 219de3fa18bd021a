using System;
using System.IO;
using Play;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Runs a script through the player, as `dotnet run --project examples/Play` does, and returns what it printed.
    public static class Run
    {
        public static readonly string Root = FindRoot(AppContext.BaseDirectory);

        private static string FindRoot(string dir) =>
            Directory.Exists(Path.Combine(dir, "examples", "Play")) ? dir : FindRoot(Path.GetDirectoryName(dir));

        // The example scene of a location (its README script up to "start"), the extra objects, start, then the script.
        public static string Scene(string location, string script, string extra = "")
        {
            string example = File.ReadAllText(Path.Combine(Root, "examples", "Play", location + ".txt"));
            return Script(location, example.Substring(0, example.IndexOf("\nstart") + 1) + extra + "start\n" + script);
        }

        // A finger that presses at one point, moves to another, holds a second and lets go.
        public static string Drag(string from, string to) => "down " + from + "\nmove " + to + "\nwait 1\nup " + to + "\nwait 1\n";

        public static string Script(string location, string script)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                new Player(location).Run(new StringReader(script));
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
