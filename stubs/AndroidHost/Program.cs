// The Android host's part as a console: starts the app named on the command line, reads commands from stdin, prints the screen after each.
using System;
using System.Linq;

namespace AndroidHost
{
    static class Program
    {
        static void Main(string[] args)
        {
            var host = new Host();
            try
            {
                Console.Write(host.Start(args.Length > 0 ? args[0] : "002_App5Droid", args.Contains("--detail")));
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("! " + e.Message);
                return;
            }
            string line;
            while (!host.Exited && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }
                try
                {
                    Console.Write(host.Run(line));
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine("! " + e.Message);
                }
            }
        }
    }
}
