using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Games.Tests
{
    // Starts a game the way its Program does, with pad lines in place of standard input.
    static class Harness
    {
        public static string SaveRoot;

        // A fresh, empty save folder and the unpaid (trial) game.
        public static void Fresh(bool trial = true)
        {
            SaveRoot = Path.Combine(Path.GetTempPath(), "games-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveRoot);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveRoot);
            Guide.IsTrialMode = trial;
        }

        // Runs the game until the pad lines end; returns what it printed (one "cue NAME" line per cue).
        public static string Play(Game game, string pads)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            GamePad.Input = new StringReader(pads);
            Console.SetOut(output);
            try { game.Run(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        // The path of a save file the game wrote, or null.
        public static string SaveFile(string name)
        {
            string[] found = Directory.GetFiles(SaveRoot, name, SearchOption.AllDirectories);
            return found.Length > 0 ? found[0] : null;
        }
    }
}
