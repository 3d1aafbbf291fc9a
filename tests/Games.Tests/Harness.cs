using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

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

        // How many times the output played a cue.
        public static int Count(string output, string cue)
        {
            return output.Split('\n').Count(l => l.Trim() == "cue " + cue);
        }

        // Writes TrapSave, the furthest level reached, where the games load it from.
        public static void WriteSave(int level)
        {
            StorageDevice device = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null));
            using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(device.OpenContainer("BulletTrap").Path, "TrapSave"))))
                writer.Write(level);
        }

        // The level the game saved in TrapSave.
        public static int ReadSave()
        {
            string[] found = Directory.GetFiles(SaveRoot, "TrapSave", SearchOption.AllDirectories);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(found.Single())))
                return reader.ReadInt32();
        }
    }
}
