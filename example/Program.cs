// The host: starts the game as Unity would (loader scene, then the run scene) and reads typed commands, one per
// line, from standard input. See README.md for the commands.
using System;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var host = new GameHost();
            host.Boot();
            Console.WriteLine(host.Execute("show"));
            string line;
            while (!host.Quit)
            {
                Console.Write("> ");
                Console.Out.Flush();
                if ((line = Console.ReadLine()) == null) break;
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                string output = host.Execute(line);
                if (output.Length > 0) Console.WriteLine(output);
            }
            return 0;
        }
    }
}
