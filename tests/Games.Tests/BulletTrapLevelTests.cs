/*
 * Plays whole levels and versus rounds from scripted pad input and checks what they leave behind:
 * stage and difficulty picks, a win that saves and moves on, a defeat and retry, player 2 joining,
 * versus wins, and a sweep that sets up every level and arena. Here the Probe notes each change of
 * game state and menu substate together as one "state/menu" string, and its hook lets tests kill
 * enemies or the player or inspect each level as it starts. Times repeats a script piece, and the
 * press constants chain into longer scripts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Bullet_Trap;
using Microsoft.Xna.Framework;
using Xunit;

namespace Games.Tests
{
    public class BulletTrapLevelTests
    {
        // Boot logo, Start on pad 1, time for sign-in and loading: the main menu.
        const string ToMenu = "120\n1 1:Start\n60\n";
        /// <summary>
        /// One frame with A held on pad 1, then one idle frame; the Down, Left and Right constants
        /// have the same shape.
        /// </summary>
        const string A = "1 1:A\n1\n";
        const string Down = "1 1:Down\n1\n";
        const string Left = "1 1:Left\n1\n";
        const string Right = "1 1:Right\n1\n";
        // Mission Mode, then Stage: the level starts.
        const string Mission = A + A + "30\n";

        // Notes each (state, menu) the game passes through; runs a check every frame.
        class Probe : GameComponent
        {
            /// <summary>
            /// Consecutive frames with the same pair are noted once, so a win screen reached in two
            /// separate rounds is noted twice.
            /// </summary>
            public List<string> Seen = new List<string>();
            public Action<Game1> EachFrame;

            /// <summary>
            /// UpdateOrder 100 puts the probe after lower-ordered components in each frame.
            /// </summary>
            public Probe(Game1 game) : base(game) { UpdateOrder = 100; }

            public override void Update(GameTime gameTime)
            {
                Game1 game = (Game1)Game;
                string now = game.state + "/" + game.MainMenu.FEstate;
                if (Seen.Count == 0 || Seen[Seen.Count - 1] != now)
                    Seen.Add(now);
                if (EachFrame != null)
                    EachFrame(game);
            }
        }

        static Probe Watch(Game1 game)
        {
            Probe probe = new Probe(game);
            game.Components.Add(probe);
            return probe;
        }

        static string Times(int n, string lines)
        {
            // Repeats the script piece n times; an n of 0 gives an empty script.
            return string.Concat(Enumerable.Repeat(lines, n));
        }

        [Fact]
        public void Job4_MissionSetupPicksStageUpToFurthestCyclesDifficultyAndGoesBack()
        {
            Harness.Fresh();
            Harness.WriteSave(3);
            Game1 game = new Game1();
            Probe probe = Watch(game);
            // Right past the furthest level, Left past 1, Right once; Difficulty twice; Back.
            string output = Harness.Play(game, ToMenu + A + Times(2, Right) + Times(4, Left) + Right
                + Down + A + A + Down + A + "5\n");

            // Trace with furthest level 3: Stage starts at 3, both Rights are capped, Left goes to
            // 2 and 1 and is capped twice, and Right gives 2.
            Assert.Equal(2, game.level);
            Assert.Equal(Game1.Difficulty.easy, game.difficulty);
            Assert.Equal(MenuController.FE_Substate.LV1, game.MainMenu.FEstate);
            // The setup never starts a level: every noted pair stays in the Front_End state.
            Assert.All(probe.Seen, s => Assert.StartsWith("Front_End/", s));
            // Left twice and Right once on Stage, Down twice: the capped presses make no move.
            Assert.Equal(5, Harness.Count(output, "FE_Move_01"));
        }

        [Fact]
        public void Job6_Level1WonByShootingItsEnemiesSavesAndContinuesToLevel2()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Probe probe = Watch(game);
            // Four steps right along the rail to below the barrel, then fire up.
            string output = Harness.Play(game, ToMenu + Mission + Times(4, "1 1:RB\n12\n")
                + "1200 1:RS=0,1\n30\n" + A + "5\n");

            // The shots give three Big_explosion and one FE_Victory, and the win screen
            // (SPlayerWS/LV3WS) is shown on the way.
            Assert.Equal(3, Harness.Count(output, "Big_explosion"));
            Assert.Equal(1, Harness.Count(output, "FE_Victory"));
            Assert.Contains("SPlayerWS/LV3WS", probe.Seen);
            // Harness.ReadSave gives 2: the win saved progress as the next level.
            Assert.Equal(2, Harness.ReadSave());
            // Continue: level 2 is playing.
            Assert.Equal(Game1.GameState.SPlayerIG, game.state);
            Assert.Equal(2, game.level);
            Assert.Equal(2, game.levelProgress);
            // After A on Continue, level 2 is set up with two enemy nodes.
            Assert.Equal(2, game.ENodes.Length);
        }

        [Fact]
        public void Job7_DefeatAtZeroHealthThenRetryReplaysTheLevel()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Probe probe = Watch(game);
            Player doomed = null;
            probe.EachFrame = g =>
            {
                // Kills player 1 once, on the first frame whose state equals the previous frame's,
                // and keeps that player object to compare with after the retry.
                if (doomed == null && g.state == Game1.GameState.SPlayerIG && g.oldState == g.state)
                    (doomed = g.player1b).health = 0;
            };
            string output = Harness.Play(game, ToMenu + Mission + "150\n" + A + "5\n");

            Assert.Equal(1, Harness.Count(output, "FE_Defeat"));
            Assert.Equal(0, Harness.Count(output, "FE_Victory"));
            Assert.Contains("SPlayerDS/LV3DS", probe.Seen);
            // Retry: level 1 again, a fresh player on the start of the rail.
            Assert.Equal(Game1.GameState.SPlayerIG, game.state);
            Assert.Equal(1, game.level);
            // Retry builds a new player object, alive and on the first node of rail A, and every
            // enemy node has its full enemy count again.
            Assert.NotSame(doomed, game.player1b);
            Assert.True(game.player1b.alive);
            Assert.Equal(game.NodesA[0].position, game.player1b.position);
            Assert.All(game.ENodes, n => Assert.Equal(n.NumberofE, n.numELeft));
        }

        [Fact]
        public void Job9_StartOnPad2BringsInPlayer2()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // Start on pad 2 during a Mission Mode level: co-op turns on, activePlayer2 becomes 1,
            // and player 2 is alive, enabled, visible and on the last node of rail B.
            Harness.Play(game, ToMenu + Mission + "1 2:Start\n10\n");

            Assert.True(game.CoOp);
            Assert.Equal(1, game.activePlayer2);
            Assert.True(game.player2b.alive && game.player2b.Enabled && game.player2b.Visible);
            Assert.Equal(game.NodesB[game.numNodesB - 1].position, game.player2b.position);
        }

        [Fact]
        public void Job10_VersusArenaPickedInTrialFoughtToAWinThenRetryAndBack()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Probe probe = Watch(game);
            // Arena 2 has both rails in the side columns: player 1 steps down its column to the
            // bottom row, where player 2 starts, and fires right until player 2 is destroyed.
            string round = Times(5, "1 1:RB\n12\n") + "900 1:RS=1,0\n30\n";
            // Down and A open VS setup; four Rights and a Left end on arena 2, and A starts it.
            // After the first round A replays it, and after the second Down and A go back to VS
            // setup.
            string output = Harness.Play(game, ToMenu + Down + A + Times(4, Right) + Left + A + "30\n"
                + round + A + "30\n" + round + Down + A + "5\n");

            Assert.Equal(2, game.levelMP);
            Assert.Equal(6, game.numNodesA);
            // Player 1 takes both rounds, and the win screen is noted twice, once per round.
            Assert.Equal(2, game.P1Wins);
            Assert.Equal(0, game.P2Wins);
            Assert.Equal(2, Harness.Count(output, "FE_Victory"));
            Assert.Equal(2, probe.Seen.Count(s => s == "MPlayer1W/LV31W"));
            Assert.Equal(MenuController.FE_Substate.LV2VS, game.MainMenu.FEstate);
            Assert.Equal(Game1.GameState.Front_End, game.state);
            // Going back leaves no Player or Missile among the components.
            Assert.Equal(0, game.Components.Count(c => c is Player || c is Missile));
        }

        [Fact]
        public void EveryLevelAndArenaSetsUpWithItsEnemiesCounted()
        {
            Harness.Fresh(trial: false);
            Harness.WriteSave(50);
            Game1 game = new Game1();
            HashSet<string> seen = new HashSet<string>();
            List<string> faults = new List<string>();
            Watch(game).EachFrame = g =>
            {
                bool versus = g.state == Game1.GameState.MPlayerIG;
                // The level is set up on the first frame of its state.
                if ((!versus && g.state != Game1.GameState.SPlayerIG) || g.oldState != g.state)
                    return;
                // seen.Add is true only the first time a name comes up, so each level or arena is
                // checked once.
                string name = (versus ? "arena " + g.levelMP : "level " + g.level);
                if (seen.Add(name))
                {
                    // A level fails if its enemy node count differs from numOfEnemyNodes, a level
                    // has no enemy nodes or an arena has some, a node is empty or holds a null,
                    // two enemies share a delegateNum, rail B is empty, two neighbouring rail A
                    // nodes share a position, or a Bdef or pickup is null.
                    if (g.numOfEnemyNodes != g.ENodes.Length || (versus ? g.ENodes.Length != 0 : g.ENodes.Length == 0)
                        || g.ENodes.Any(n => n.Enemies.Length == 0 || n.Enemies.Any(e => e == null))
                        || g.ENodes.SelectMany(n => n.Enemies).GroupBy(e => e.delegateNum).Any(ids => ids.Count() > 1)
                        || g.NodesB.Length == 0 || Enumerable.Range(1, g.numNodesA - 1).Any(i => g.NodesA[i].position == g.NodesA[i - 1].position)
                        || g.Bdef.Any(b => b == null) || g.Pickups.Any(p => p == null))
                        faults.Add(name);
                }
            };
            // Each level from 50 down to 1: start it, pause, Quit, Mission Mode, one to the left.
            string quit = "1 1:Start\n1\n" + Down + A;
            // Mission Mode and Stage start level 50, the saved furthest; quit pauses with Start,
            // moves to the pause menu's second item and picks it, and each loop pass then starts
            // the level one lower.
            StringBuilder pads = new StringBuilder(ToMenu + A + A + "3\n");
            // 49 passes cover levels 49 down to 1, so 50 levels in all.
            for (int level = 49; level >= 1; level--)
                pads.Append(quit + A + Left + A + "3\n");
            // Each arena from 1 to 12, the same way through VS Mode.
            pads.Append(quit + Down + A + A + "3\n");
            // Arena 1 starts with no Right; each pass from 2 to 12 moves one Right from the last
            // arena, so 12 arenas in all.
            for (int arena = 2; arena <= 12; arena++)
                pads.Append(quit + Down + A + Right + A + "3\n");
            Harness.Play(game, pads.ToString());

            // 50 levels plus 12 arenas give the 62 names seen.
            Assert.Equal(62, seen.Count);
            Assert.Empty(faults);
        }
    }
}
