/*
 * Plays scripted pad input through a new Game1 with Harness.Play and checks the front-end menus:
 * boot and title, main-menu moves, pause and resume, instructions, quitting in the trial and in
 * the paid game, and the ending after level 50. Harness.Fresh (with trial: false for the paid
 * game) is called before each Game1 is built, and Harness.WriteSave seeds a saved level. Each
 * script line is a frame count, optionally followed by a pad number and the button or stick value
 * held for those frames. A Probe component added with Watch notes menu changes, counts frames and
 * can run a hook each frame, and Harness.Count counts a name in the text Play returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bullet_Trap;
using Microsoft.Xna.Framework;
using Xunit;

namespace Games.Tests
{
    public class BulletTrapFrontEndTests
    {
        // Two seconds of boot logo, then Start on pad 1: the main menu.
        const string ToMenu = "120\n1 1:Start\n1\n";
        /// <summary>
        /// One frame with Down held on pad 1, then one frame with nothing held; chained, it steps
        /// down one main-menu item per copy.
        /// </summary>
        const string Down = "1 1:Down\n1\n";

        // Notes each menu state the game passes through and counts the frames it ran.
        class Probe : GameComponent
        {
            /// <summary>
            /// Consecutive frames in the same substate are noted once, so the list is the path of
            /// changes; a substate left and entered again shows again, as LV3PS and NoMenu do twice
            /// in the versus pause test.
            /// </summary>
            public List<MenuController.FE_Substate> States = new List<MenuController.FE_Substate>();
            /// <summary>
            /// Counts every Update call; the Quit tests compare it with the frames their script
            /// covers to see that the game stopped updating.
            /// </summary>
            public int Frames;
            /// <summary>
            /// Optional hook, run after the substate is noted; tests use it to count frames or to
            /// set health to zero.
            /// </summary>
            public Action<Game1> EachFrame;

            /// <summary>
            /// Game components update in ascending UpdateOrder, so 100 makes the probe run after
            /// components with a lower order in the same frame.
            /// </summary>
            public Probe(Game1 game) : base(game) { UpdateOrder = 100; }

            public override void Update(GameTime gameTime)
            {
                Game1 game = (Game1)Game;
                Frames++;
                if (States.Count == 0 || States[States.Count - 1] != game.MainMenu.FEstate)
                    States.Add(game.MainMenu.FEstate);
                if (EachFrame != null)
                    EachFrame(game);
            }
        }

        /// <summary>
        /// The probe is added before Play, so it takes part in the updates from the start of play.
        /// </summary>
        static Probe Watch(Game1 game)
        {
            Probe probe = new Probe(game);
            game.Components.Add(probe);
            return probe;
        }

        [Fact]
        public void Job1_BootLogoThenTitleThenStartOpensMainMenu()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // Start during the boot logo is ignored; after it, Start on pad 2 makes pad 2 the player.
            string output = Harness.Play(game, "60 2:Start\n60\n1 2:Start\n1\n");

            // The accepted Start came from pad 2, which leaves activePlayer at 1 and the main menu
            // (LV1) open.
            Assert.Equal(MenuController.FE_Substate.LV1, game.MainMenu.FEstate);
            Assert.Equal(1, game.activePlayer);
            // Each name is counted once: the Start held on pad 2 during the logo gives no second
            // FE_select_01.
            Assert.Equal(1, Harness.Count(output, "FE_select_01"));
            Assert.Equal(1, Harness.Count(output, "Bullet_Trap_001"));
            // Once the menu is up, the backdrop effect is alive and its total is above zero.
            Assert.True(game.BackdropPFX.alive);
            Assert.True(game.BackdropPFX.total > 0);
        }

        [Fact]
        public void ACuePlayedByNameIsFoundPlayingAndStoppedByName()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Harness.Play(game, "1\n");
            // One frame is played first, so the cue calls are made on a game that has started.
            game.audioComponent.PlayCueC("Bullet_Trap_005");
            Assert.True(game.audioComponent.CueIsPlaying("Bullet_Trap_005"));
            game.audioComponent.StopCue("Bullet_Trap_005");
            Assert.False(game.audioComponent.CueIsPlaying("Bullet_Trap_005"));
        }

        [Fact]
        public void Job2_SignInLoadsTheSavedLevel()
        {
            Harness.Fresh();
            // A save at level 7 is written before the game is built; ten frames after the menu
            // opens, progress and current level both read 7.
            Harness.WriteSave(7);
            Game1 game = new Game1();
            Harness.Play(game, ToMenu + "10\n");

            Assert.Equal(7, game.levelProgress);
            Assert.Equal(7, game.level);
        }

        [Fact]
        public void Job3_MainMenuMovesWithinItsItems()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Probe probe = Watch(game);
            // Up at the top does nothing; D-pad down, stick down, up: VS Mode; A picks it.
            string output = Harness.Play(game, ToMenu + "1 1:Up\n1\n" + Down + "1 1:LS=0,-1\n1\n1 1:Up\n1\n1 1:A\n1\n");

            // Trace from Mission Mode at the top: Up stays put with no move sound, D-pad Down goes
            // to VS Mode, stick down to Instructions, Up back to VS Mode: three FE_Move_01, and A
            // opens LV2VS.
            Assert.Equal(3, Harness.Count(output, "FE_Move_01"));
            Assert.Equal(MenuController.FE_Substate.LV2VS, probe.States.Last());
        }

        [Fact]
        public void Job8_StartAndContinueInVersusResumeBothPlayers()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Probe probe = Watch(game);
            int frozen = 0;
            probe.EachFrame = g =>
            {
                // Counts versus frames with no menu open where player 2 exists but is disabled;
                // zero means every resume turned player 2 back on.
                if (g.state == Game1.GameState.MPlayerIG && g.MainMenu.FEstate == MenuController.FE_Substate.NoMenu && g.player2b != null && !g.player2b.Enabled)
                    frozen++;
            };
            // VS Mode, arena 1; pause and resume with Start, then pause and pick Continue.
            Harness.Play(game, ToMenu + Down + "1 1:A\n1\n1 1:A\n30\n"
                + "1 1:Start\n10\n1 1:Start\n10\n1 1:Start\n10\n1 1:A\n10\n");

            // Boot, main menu, VS setup, playing, paused, resumed by Start, paused again, resumed
            // by picking Continue.
            Assert.Equal(new[] { MenuController.FE_Substate.Boot, MenuController.FE_Substate.LV1, MenuController.FE_Substate.LV2VS, MenuController.FE_Substate.NoMenu,
                MenuController.FE_Substate.LV3PS, MenuController.FE_Substate.NoMenu, MenuController.FE_Substate.LV3PS, MenuController.FE_Substate.NoMenu }, probe.States);
            Assert.Equal(Game1.GameState.MPlayerIG, game.state);
            Assert.Equal(0, frozen);
            Assert.True(game.player1b.Enabled);
        }

        [Fact]
        public void Job8_ResumingASinglePlayerLevelKeepsTheMissingPlayer2Out()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Harness.Play(game, ToMenu + "1 1:A\n1\n1 1:A\n30\n1 1:Start\n10\n1 1:Start\n10\n");

            // After resuming a Mission Mode level, player 1 is back on while player 2, never
            // brought in, stays disabled.
            Assert.Equal(Game1.GameState.SPlayerIG, game.state);
            Assert.Equal(MenuController.FE_Substate.NoMenu, game.MainMenu.FEstate);
            Assert.True(game.player1b.Enabled);
            Assert.False(game.player2b.Enabled);
        }

        [Fact]
        public void Job11_InstructionsAndBack()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Probe probe = Watch(game);
            Harness.Play(game, ToMenu + Down + Down + "1 1:A\n1\n1 1:A\n1\n");

            // Two Downs and A open the instructions (LV2CS); A there goes back to the main menu.
            Assert.Equal(new[] { MenuController.FE_Substate.Boot, MenuController.FE_Substate.LV1, MenuController.FE_Substate.LV2CS, MenuController.FE_Substate.LV1 }, probe.States);
        }

        [Fact]
        public void Job12_QuitInTheTrialShowsAdvertThenMarketplaceThenExits()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            Probe probe = Watch(game);
            // Three Downs reach Quit; in the trial A opens the advert, A there the marketplace,
            // then the script idles 300 frames.
            Harness.Play(game, ToMenu + Down + Down + Down + "1 1:A\n1\n1 1:A\n1\n300\n");

            Assert.Equal(new[] { MenuController.FE_Substate.Boot, MenuController.FE_Substate.LV1, MenuController.FE_Substate.Advert, MenuController.FE_Substate.Market, MenuController.FE_Substate.Purchased }, probe.States);
            // The script covers 122 + 6 + 4 + 300 = 432 frames, so fewer than 250 updates means
            // play stopped soon after the marketplace.
            Assert.True(probe.Frames < 250, "the game ran on after the marketplace: " + probe.Frames);
        }

        [Fact]
        public void Job12_QuitInThePaidGameExitsAtOnce()
        {
            Harness.Fresh(trial: false);
            Game1 game = new Game1();
            Probe probe = Watch(game);
            Harness.Play(game, ToMenu + Down + Down + Down + "1 1:A\n300\n");

            Assert.Equal(new[] { MenuController.FE_Substate.Boot, MenuController.FE_Substate.LV1 }, probe.States);
            // The script covers 122 + 6 + 1 + 300 = 429 frames; the A on Quit falls on frame 129,
            // so under 140 updates means the game exits within about ten frames, with no advert.
            Assert.True(probe.Frames < 140, "the game ran on after Quit: " + probe.Frames);
        }

        [Fact]
        public void Job13_WinningLevel50ShowsGameDoneThenCreditsThenMainMenu()
        {
            Harness.Fresh(trial: false);
            Harness.WriteSave(50);
            Game1 game = new Game1();
            Probe probe = Watch(game);
            // Every enemy of level 50 is destroyed as soon as it is out (the test does not aim).
            probe.EachFrame = g =>
            {
                // Null nodes are skipped; each enemy only gets zero health, and the game's own
                // update does the rest.
                if (g.state == Game1.GameState.SPlayerIG && g.ENodes != null)
                    foreach (Node_Enemy node in g.ENodes)
                        if (node != null)
                            foreach (Enemy_Basic enemy in node.Enemies)
                                enemy.health = 0;
            };
            // Mission Mode, Stage on the saved level 50, 1500 frames to clear it, then A from the
            // game-done screen to the credits and A from the credits to the main menu.
            string output = Harness.Play(game, ToMenu + "1 1:A\n1\n1 1:A\n1500\n1 1:A\n1\n1 1:A\n1\n");

            // Progress stays at 50 after the last level is won, and the win plays FE_Victory once.
            Assert.Equal(50, game.levelProgress);
            Assert.Equal(1, Harness.Count(output, "FE_Victory"));
            Assert.Equal(new[] { MenuController.FE_Substate.Boot, MenuController.FE_Substate.LV1, MenuController.FE_Substate.LV2MM, MenuController.FE_Substate.NoMenu,
                MenuController.FE_Substate.GameDone, MenuController.FE_Substate.Credits, MenuController.FE_Substate.LV1 }, probe.States);
            Assert.Equal(Game1.GameState.Front_End, game.state);
        }
    }
}
