// The start: dotnet run --project examples/Play -- <Location> [script]
using System;
using System.IO;

namespace Play
{
    public static class Program
    {
        /// <summary>
        /// Exit codes are 2 without arguments, 1 when a ScriptException stops the script, and 0
        /// when it runs to the end.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Play <Location> [script]");
                return 2;
            }
            try
            {
                using TextReader script = args.Length > 1 ? File.OpenText(args[1]) : Console.In;
                new Player(args[0]).Run(script);
                return 0;
            }
            catch (ScriptException e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
