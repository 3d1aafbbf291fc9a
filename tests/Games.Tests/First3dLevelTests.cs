/*
 * Plays whole runs of the First3d_test game from scripted pad lines to check the stage picker,
 * saving after wins, co-op defeat and retry, player 2 joining, versus rounds under the trial cap
 * and moving blocks, and also builds every level directly through LevelSetup. Times, Move and Fire
 * build the pad scripts. Probe adds itself to the game's components with UpdateOrder 100, so each
 * frame it runs after components with lower orders: it records each change of MainMenu.FEstate and
 * runs whatever per-frame check the test gives it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using First3d_test;
using Microsoft.Xna.Framework;
using Xunit;

namespace Games.Tests
{
    public class First3dLevelTests
    {
        // Boot logo, then Start on pad 1: the main menu; A there: Mission Mode; A again: the stage shown.
        const string ToMenu = "70\n1 1:Start\n1\n";
        /// <summary>
        /// A on pad 1, then a released frame, so repeated Press strings are separate presses.
        /// </summary>
        const string Press = "1 1:A\n1\n";
        const string Down = "1 1:LS=0,-1\n1\n";

        static string Times(string lines, int n)
        {
            // Repeats the script n times; n of 0 gives an empty script.
            return string.Concat(Enumerable.Repeat(lines, n));
        }

        // One node along the rail (RB forward, LB back) for each pad named.
        static string Move(string pads, int n)
        {
            // One frame with the buttons of all named pads, then 12 idle frames; e.g. Move("1:RB
            // 2:LB", 3) moves player 1 forward and player 2 back three nodes each.
            return Times("1 " + pads + "\n12\n", n);
        }

        // Aim with the right stick and pull RT, n shots.
        static string Fire(string aims, int n)
        {
            // Inserts +RT after each pad's aim so every named pad pulls RT, then three frames of
            // aim alone let it go; Fire("1:RS=0,1 2:RS=0,-1", 1) gives "1 1:RS=0,1+RT
            // 2:RS=0,-1+RT" then "3 1:RS=0,1 2:RS=0,-1".
            return Times("1 " + aims.Replace(" ", "+RT ") + "+RT\n3 " + aims + "\n", n);
        }

        // Notes the menu states the game passes through, and runs a check each frame.
        class Probe : GameComponent
        {
            /// <summary>
            /// Appended only when FEstate differs from the last entry, so each menu visit appears
            /// once.
            /// </summary>
            public List<MenuController.FE_Substate> States = new List<MenuController.FE_Substate>();
            public Action<Game1> EachFrame = g => { };
            /// <summary>
            /// Adding itself in the constructor means a test only has to create the Probe; it
            /// starts getting Update calls once the game runs.
            /// </summary>
            public Probe(Game1 game) : base(game) { UpdateOrder = 100; game.Components.Add(this); }
            public override void Update(GameTime gameTime)
            {
                Game1 game = (Game1)Game;
                if (States.Count == 0 || States[States.Count - 1] != game.MainMenu.FEstate)
                    States.Add(game.MainMenu.FEstate);
                EachFrame(game);
            }
        }

        [Fact]
        public void Job4_StageRunsFromOneToTheFurthestReachedThenBack()
        {
            Harness.Fresh();
            Harness.WriteSave(3);
            Game1 game = new Game1();
            Probe probe = new Probe(game);
            List<int> stages = new List<int>();
            // Records level each time it changes while the stage picker (LV2MM) is shown, giving
            // the sequence of stages displayed.
            probe.EachFrame = g => { if (g.MainMenu.FEstate == MenuController.FE_Substate.LV2MM && (stages.Count == 0 || stages.Last() != g.level)) stages.Add(g.level); };
            // Right past the furthest level, Left past 1, then Back.
            Harness.Play(game, ToMenu + Press + Times("1 1:LS=1,0\n1\n", 1) + Times("1 1:LS=-1,0\n1\n", 3) + Down + Press + "10\n");

            Assert.Equal(new[] { 3, 2, 1 }, stages);
            Assert.Equal(MenuController.FE_Substate.LV1, probe.States.Last());
            Assert.Equal(Game1.GameState.Front_End, game.state);
        }

        [Fact]
        public void Job6_TwoLevelsWonInOneRunAreBothSaved()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // Level 1 (one caged enemy) and, after Continue, level 2 (two): to the node below the cage, fire up.
            string level = "30\n" + Move("1:RB", 4) + Fire("1:RS=0,1", 150) + "200\n";
            // Two Presses reach level 1; the Press between the two scripts picks Continue, and
            // level 2 is played with the same script.
            string output = Harness.Play(game, ToMenu + Press + Press + level + Press + level);

            Assert.Equal(2, Harness.Count(output, "FE_Victory"));
            // Three Big_explosion cues, one for each enemy of both levels (1 + 2).
            Assert.Equal(3, Harness.Count(output, "Big_explosion"));
            Assert.Equal(MenuController.FE_Substate.LV3WS, game.MainMenu.FEstate);
            // Two levels won gives 3, both in memory and in the file written to the save folder.
            Assert.Equal(3, game.levelProgress);
            Assert.Equal(3, Harness.ReadSave());
        }

        [Fact]
        public void Job7_BothCoOpPlayersDownIsDefeatThenRetryRestartsTheLevel()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Probe probe = new Probe(game);
            // Player 2 comes in; both go to the same column, away from the cage, and shoot each other.
            string output = Harness.Play(game, ToMenu + Press + Press + "30\n1 2:Start\n1\n" + Move("1:RB 2:LB", 3) + Move("2:LB", 2)
                + Fire("1:RS=0,1 2:RS=0,-1", 100) + "200\n" + Press + "30\n");

            Assert.Equal(1, Harness.Count(output, "FE_Defeat"));
            Assert.Equal(0, Harness.Count(output, "FE_Victory"));
            Assert.Contains(MenuController.FE_Substate.LV3DS, probe.States);
            Assert.Equal(MenuController.FE_Substate.NoMenu, game.MainMenu.FEstate);
            Assert.Equal(Game1.GameState.SPlayerIG, game.state);
            // The retried level starts fresh: player 1 back at 100 health and alive, still on
            // level 1.
            Assert.Equal(100, game.player1b.health);
            Assert.True(game.player1b.alive);
            Assert.Equal(1, game.level);
        }

        [Fact]
        public void Job9_StartOnPad2BringsInPlayer2()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Harness.Play(game, ToMenu + Press + Press + "30\n1 2:Start\n1\n" + Move("2:LB", 1));

            Assert.True(game.CoOp);
            Assert.True(game.player2b.alive && game.player2b.Enabled && game.player2b.Visible);
            // After one LB from where it joined, player 2 stands on node numNodesB - 2 of rail B,
            // at exactly that node's position.
            Assert.Equal(game.numNodesB - 2, game.player2b.CPlayerNode);
            Assert.Equal(game.NodesB[game.numNodesB - 2].position, game.player2b.position);
            Assert.Equal(MenuController.FE_Substate.NoMenu, game.MainMenu.FEstate);
        }

        [Fact]
        public void Job10_VersusArenaUpToTheTrialCapP1WinsRetryP2WinsBack()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Probe probe = new Probe(game);
            // VS Mode, Right five times (trial: 4 arenas), start; both to the middle; P1 fires up, later P2 down.
            string middle = "30\n" + Move("1:RB 2:LB", 4);
            // Right five times, but the trial has only 4 arenas, so levelMP stops at 4; after P1's
            // win, the A starts the next round, and after P2's, Down and A pick Back to the VS
            // menu.
            string output = Harness.Play(game, ToMenu + Down + Press + Times("1 1:LS=1,0\n1\n", 5) + Press
                + middle + Fire("1:RS=0,1", 80) + "200\n" + Press
                + middle + Fire("2:RS=0,-1", 80) + "200\n" + Down + Press + "10\n");

            Assert.Equal(4, game.levelMP);
            Assert.Equal(1, game.P1Wins);
            Assert.Equal(1, game.P2Wins);
            Assert.Equal(2, Harness.Count(output, "FE_Victory"));
            // LV31W and LV32W are the win screens for player 1 and player 2, each following a
            // round played with no menu.
            Assert.Equal(new[] { MenuController.FE_Substate.Boot, MenuController.FE_Substate.LV1, MenuController.FE_Substate.LV2VS, MenuController.FE_Substate.NoMenu,
                MenuController.FE_Substate.LV31W, MenuController.FE_Substate.NoMenu, MenuController.FE_Substate.LV32W, MenuController.FE_Substate.LV2VS }, probe.States);
            Assert.Equal(Game1.GameState.Front_End, game.state);
            // The rounds' players and missiles are gone from the game's components.
            Assert.DoesNotContain(game.Components, c => c is Player || c is Missile);
        }

        // Level 11's first block moves sideways, level 17's up and down: each is sent at a wall (its face
        // 400 or 240 from the centre, the block 19.7 wide each way) and must turn back from it.
        [Theory]
        [InlineData(11, -1, 0, 400)]
        [InlineData(17, 0, 1, 240)]
        public void MovingBlockBouncesOffTheWall(int level, int x, int z, float face)
        {
            // The full game, not the trial, so levels 11 and 17 can be played.
            Harness.Fresh(trial: false);
            Game1 game = new Game1();
            // Sets the furthest level before Run, so the stage Press picks is the level under
            // test.
            game.levelProgress = level;
            Probe probe = new Probe(game);
            Vector3 toWall = new Vector3(x, 0, z);
            float furthest = 0, last = 0;
            int frame = 0;
            probe.EachFrame = g =>
            {
                // Skips frames before the level is running or before its blocks exist.
                if (g.state != Game1.GameState.SPlayerIG || g.Bdef == null)
                    return;
                Block_Basic block = g.Bdef[0];
                // Only on the first in-level frame is the velocity set, a unit vector toward the
                // wall; after that the block moves on its own.
                if (++frame == 1)
                    block.velocity = toWall;
                // The dot product with that unit vector is the block's distance from the centre
                // toward the wall; furthest keeps its peak.
                last = Vector3.Dot(block.position, toWall);
                furthest = Math.Max(furthest, last);
            };
            Harness.Play(game, ToMenu + Press + Press + "300\n");

            // A nonzero x is the level 11 case, whose first block must move horizontally (H);
            // level 17's moves vertically (V).
            Assert.Equal(x != 0 ? Block_Basic.BlockType.H : Block_Basic.BlockType.V, game.Bdef[0].blockType);
            // The peak must lie between 25 and 19.7 units short of the face, e.g. 375 to 380.3 for
            // the face at 400, so the block's edge reached the wall; a last reading under face -
            // 100 shows it turned back.
            Assert.InRange(furthest, face - 25, face - 19.7f);
            Assert.True(last < face - 100);
        }

        [Fact]
        public void EveryMissionLevelAndArenaSetsUpWithItsEnemiesCounted()
        {
            // The full game, so levels past the trial cap build as themselves.
            Harness.Fresh(trial: false);
            Game1 game = new Game1();
            Harness.Play(game, "1\n");
            // Used directly, without menus: setuptiles(game, false) builds mission level
            // game.level, and setuptiles(game, true) builds arena game.levelMP.
            LevelSetup setup = new LevelSetup();

            for (game.level = 1; game.level <= 51; game.level++)
            {
                setup.setuptiles(game, false);
                Assert.True(game.ENodes.Length > 0, "level " + game.level);
                Assert.Equal(game.ENodes.Length, game.numOfEnemyNodes);
                // Every enemy node starts with all of its enemies left, and at least one.
                Assert.All(game.ENodes, node => Assert.True(node.numELeft > 0 && node.numELeft == node.Enemies.Length));
                Assert.True(game.numNodesA > 1 && game.numNodesB > 1, "level " + game.level);
            }
            for (game.levelMP = 1; game.levelMP <= 10; game.levelMP++)
            {
                setup.setuptiles(game, true);
                // Arenas have no enemy nodes, but both rails still have more than one node.
                Assert.Empty(game.ENodes);
                Assert.Equal(0, game.numOfEnemyNodes);
                Assert.True(game.numNodesA > 1 && game.numNodesB > 1, "arena " + game.levelMP);
            }
        }

        [Fact]
        public void InTheTrialALevelPastTheLastTrialLevelPlaysAsIt()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Harness.Play(game, "1\n");
            LevelSetup setup = new LevelSetup();
            // Level 5 is built first to record the enemy count of each node.
            game.level = 5;
            setup.setuptiles(game, false);
            int[] trialLast = game.ENodes.Select(n => n.Enemies.Length).ToArray();

            game.level = 20;
            setup.setuptiles(game, false);

            // In the trial, levelMaxSP is 5, and level 20 builds with level 5's enemy counts node
            // for node.
            Assert.Equal(5, game.levelMaxSP);
            Assert.Equal(trialLast, game.ENodes.Select(n => n.Enemies.Length).ToArray());
        }
    }
}
