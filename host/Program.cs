// Starts the game and runs the commands typed on standard input, one a line (see Game and DESIGN.md),
// until `quit`, the end of input, or the game quitting.
using System;
using System.IO;

static class Program
{
    static void Main()
    {
        string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
        if (string.IsNullOrEmpty(prefs))
        {
            prefs = Path.Combine(Directory.GetCurrentDirectory(), "player.prefs");
        }
        Console.Write(Game.Start(prefs));

        string line;
        while (!Game.Over && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            Console.Write(Game.Run(line));
        }
    }
}
