/*
 * Drives the First3d_test game through its front end and into a level by feeding Harness.Play
 * scripted pad lines, then checks the menu substates passed through, cue names counted in the
 * printed output, saved progress, and player and missile state. Each test calls Harness.Fresh
 * first, so the save folder and the trial flag start new. Rig subclasses Game1 to record each
 * change of MainMenu.FEstate after the game's own update and to run one injected action on a
 * chosen in-level frame. Shot arms an existing missile slot by hand, so the collision, shield and
 * bounce tests need no aiming.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using First3d_test;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Games.Tests
{
    public class First3dFrontEndTests
    {
        /// <summary>
        /// Idle frames with no input, so the Start that follows lands after the boot logo.
        /// </summary>
        const string Title = "70\n";
        /// <summary>
        /// A on pad 1 for one frame, then one frame with nothing held, so Press strings placed back
        /// to back count as separate presses.
        /// </summary>
        const string Press = "1 1:A\n1\n";
        /// <summary>
        /// Pad 1's left stick fully down for one frame, then released; the menu tests move one
        /// entry per Down, as Job3's three FE_Move_01 cues for three stick moves show.
        /// </summary>
        const string Down = "1 1:LS=0,-1\n1\n";
        /// <summary>
        /// Start on pad 1 for one frame, then a released frame; in a level it opens the pause menu,
        /// and in the pause menu it resumes, as Job8's script relies on.
        /// </summary>
        const string Pause = "1 1:Start\n1\n";
        // Title, Start, Mission Mode, the stage (level 1 unless saved further): the level runs.
        const string Level = Title + "1 1:Start\n1\n" + Press + Press + "10\n";

        // Notes the menu states it passes through; At runs once, on the given frame of the level.
        class Rig : Game1
        {
            /// <summary>
            /// Appended only when FEstate differs from the last entry, so a menu held for many
            /// frames appears once, while going back to an earlier menu appends it again (Job11
            /// expects Boot, LV1, LV2CS, LV1).
            /// </summary>
            public List<MenuController.FE_Substate> States = new List<MenuController.FE_Substate>();
            /// <summary>
            /// Does nothing by default, so a Rig used only for its States list runs no injected
            /// action.
            /// </summary>
            public Action<Rig> At = g => { };
            /// <summary>
            /// Counted only over frames spent in SPlayerIG, so menu frames before the level do not
            /// move it.
            /// </summary>
            public int AtFrame = 5;
            int frame;

            protected override void Update(GameTime gameTime)
            {
                // The game's update runs first, so the recorded state and the injected action both
                // see this frame's results.
                base.Update(gameTime);
                if (States.Count == 0 || States.Last() != MainMenu.FEstate)
                    States.Add(MainMenu.FEstate);
                // frame grows only on in-level frames and is compared for equality, so At runs
                // exactly once, on the AtFrame-th such frame.
                if (state == GameState.SPlayerIG && ++frame == AtFrame)
                    At(this);
            }
        }

        // A bullet set flying by hand, as Firing sets one.
        static Missile Shot(Game1 game, int index, int team, int type, int counter, Vector3 at, Vector3 velocity)
        {
            // Takes over a slot already in game.missiles, which the game's own update and
            // collision code go through.
            Missile m = game.missiles[index];
            m.alive = true;
            // flag and bulletTeam start equal; the tests pass 0 for a player 1 shot and 6001 for
            // an enemy one, and the shield test expects flag alone to become 0.
            m.flag = m.bulletTeam = team;
            m.bulletType = type;
            // counter counts bounces: the bounce test starts a type 5 shot at 4 and expects it
            // retired at 5, while a type 1 shot goes from 0 to 1 and flies on.
            m.counter = counter;
            m.position = at;
            m.velocity = velocity;
            return m;
        }

        [Fact]
        public void Job1_BootLogoThenTitleWhereAOpensTheMainMenu()
        {
            Harness.Fresh();
            Rig game = new Rig();
            // Start during the logo does nothing; A on the title opens the menu.
            string output = Harness.Play(game, "30\n1 1:Start\n100\n" + Press);

            // Only Boot then LV1: the Start during the logo left no other substate behind, and the
            // single FE_select_01 comes from the A on the title.
            Assert.Equal(new[] { MenuController.FE_Substate.Boot, MenuController.FE_Substate.LV1 }, game.States);
            Assert.Equal(1, Harness.Count(output, "FE_select_01"));
            Assert.Equal(1, Harness.Count(output, "Bullet_Trap_001"));
            // With no save after Fresh, the level is 1.
            Assert.Equal(1, game.level);
            // The watcher model is drawn with world, then view, then projection.
            Camera camera = game.Components.OfType<Camera>().Single();
            // Rebuilds the watcher's world matrix: no rotation, scale 0.2, then moved to (0, 20,
            // 50); scaling before translating keeps that offset unscaled.
            Matrix world = Matrix.CreateFromYawPitchRoll(0, 0, 0) * Matrix.CreateScale(0.2f) * Matrix.CreateTranslation(new Vector3(0, 20, 50));
            // XNA matrices act on row vectors, so world * (view * projection) applies world first,
            // then view, then projection.
            Assert.Equal(world * (camera.view * camera.projection),
                game.Content.Load<Model>("Models\\Fighter_B").Meshes[0].Effects[0].Parameters["WorldViewProj"].Value);
        }

        [Fact]
        public void Job2_TheSavedFurthestLevelIsLoadedAndBecomesTheLevel()
        {
            Harness.Fresh();
            // A save of 4 written before Run; playing only Title and Start is enough for both
            // levelProgress and level to read 4.
            Harness.WriteSave(4);
            Game1 game = new Game1();
            Harness.Play(game, Title + "1 1:Start\n1\n");

            Assert.Equal(4, game.levelProgress);
            Assert.Equal(4, game.level);
        }

        [Fact]
        public void Job3_MainMenuMovesWithTheStickAndPicksVsMode()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // Down, Down, then Up: three moves and three FE_Move_01 cues, ending on the second
            // entry, which the A opens as VS Mode (LV2VS).
            string output = Harness.Play(game, Title + "1 1:Start\n1\n" + Down + Down + "1 1:LS=0,1\n1\n" + Press);

            Assert.Equal(3, Harness.Count(output, "FE_Move_01"));
            Assert.Equal(MenuController.FE_Substate.LV2VS, game.MainMenu.FEstate);
        }

        [Fact]
        public void Job5_PlayersFireDestroysAnEnemy()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // Level 1: one enemy in the middle; four nodes along the rail to below it, then fire up.
            string fire = string.Concat(Enumerable.Repeat("1 1:RS=0,1+RT\n3 1:RS=0,1\n", 120));
            // Four RB steps, each followed by 12 idle frames, take player 1 four nodes along the
            // rail before it fires.
            string output = Harness.Play(game, Level + string.Concat(Enumerable.Repeat("1 1:RB\n12\n", 4)) + fire);

            // Each line is trimmed, so a trailing carriage return does not spoil the match.
            List<string> cues = output.Split('\n').Select(l => l.Trim()).ToList();
            Assert.True(cues.IndexOf("cue Bullet_Hit") >= 0);
            // IndexOf gives -1 when a cue is missing, and the line above proves Bullet_Hit is
            // present, so this holds only if Big_explosion is printed after the first hit.
            Assert.True(cues.IndexOf("cue Big_explosion") > cues.IndexOf("cue Bullet_Hit"));
            Assert.Equal(0, game.ENodes[0].numELeft);
            Assert.False(game.ENodes[0].Enemies[0].alive);
        }

        [Fact]
        public void ACuePlayedByNameIsFoundPlayingAndStoppedByName()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // One frame sets the game up; the audio component is then called directly, outside
            // Play.
            Harness.Play(game, "1\n");
            game.audioComponent.PlayCueC("Bullet_Trap_005");
            Assert.True(game.audioComponent.CueIsPlaying("Bullet_Trap_005"));
            game.audioComponent.StopCue("Bullet_Trap_005");
            Assert.False(game.audioComponent.CueIsPlaying("Bullet_Trap_005"));
        }

        [Fact]
        public void Job8_PauseStopsTheLevelEveryTime()
        {
            Harness.Fresh();
            Rig game = new Rig();
            // Pause, Start again; pause, Continue; pause a third time.
            Harness.Play(game, Level + Pause + Pause + Pause + Press + Pause);

            // After the third Start the pause menu (LV3PS) is shown, and player 1 and every
            // missile are disabled.
            Assert.Equal(MenuController.FE_Substate.LV3PS, game.MainMenu.FEstate);
            Assert.False(game.player1b.Enabled);
            Assert.All(game.missiles, m => Assert.False(m.Enabled));
        }

        [Fact]
        public void ResumingASinglePlayerLevelKeepsTheUnjoinedPlayer2Out()
        {
            Harness.Fresh();
            Rig game = new Rig();
            // Pad 2 fires after a resume with Start and after one with Continue, without joining.
            string fire2 = "1 2:RS=0,1+RT\n3\n";
            string output = Harness.Play(game, Level + Pause + Pause + fire2 + Pause + Press + fire2);

            Assert.Equal(0, Harness.Count(output, "Pfire_01"));
            Assert.True(game.player1b.Enabled);
            Assert.False(game.player2b.Enabled);
        }

        [Fact]
        public void Job11_InstructionsAndBack()
        {
            Harness.Fresh();
            Rig game = new Rig();
            // Down twice and A opens the instructions (LV2CS); the next A goes back to the main
            // menu.
            Harness.Play(game, Title + "1 1:Start\n1\n" + Down + Down + Press + Press);

            Assert.Equal(new[] { MenuController.FE_Substate.Boot, MenuController.FE_Substate.LV1, MenuController.FE_Substate.LV2CS, MenuController.FE_Substate.LV1 }, game.States);
        }

        [Fact]
        public void Job12_BackOnPad1ExitsDuringALevel()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // The Start after Back is never read: the game has ended.
            Harness.Play(game, Level + "1 1:Back\n" + Pause);

            // Back ended the game inside the level, so state is still SPlayerIG and FEstate
            // NoMenu: the Start after it never opened a pause menu.
            Assert.Equal(Game1.GameState.SPlayerIG, game.state);
            Assert.Equal(MenuController.FE_Substate.NoMenu, game.MainMenu.FEstate);
        }

        [Fact]
        public void Job12_QuitInTheTrialExitsWithNothingBought()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // Quit, then an A that would open Mission Mode if the game still ran.
            string output = Harness.Play(game, Title + "1 1:Start\n1\n" + Down + Down + Down + Press + Press);

            // Down three times reaches Quit; FEstate still LV1, just two FE_select_01 cues and
            // IsTrialMode still true show that the last A was never handled and nothing was
            // bought.
            Assert.Equal(MenuController.FE_Substate.LV1, game.MainMenu.FEstate);
            Assert.Equal(2, Harness.Count(output, "FE_select_01"));
            Assert.True(Guide.IsTrialMode);
        }

        [Fact]
        public void MissileNeverHitsThePlayerItBelongsTo()
        {
            Harness.Fresh();
            Rig game = new Rig();
            Missile own = null, enemy = null;
            game.At = g =>
            {
                // Both shots sit still at player 1's collision sphere centre, so only their team
                // decides whether they hit.
                Vector3 centre = g.player1b.colSphere.Center;
                own = Shot(g, 0, 0, 1, 0, centre, Vector3.Zero);
                enemy = Shot(g, 1, 6001, 1, 0, centre, Vector3.Zero);
            };
            string output = Harness.Play(game, Level + "10\n");

            // The team 0 shot is ignored while the 6001 shot hits once: one Bullet_Hit and health
            // down from 100 to 95, so one hit costs 5.
            Assert.True(own.alive);
            Assert.False(enemy.alive);
            Assert.Equal(1, Harness.Count(output, "Bullet_Hit"));
            Assert.Equal(95, game.player1b.health);
        }

        [Fact]
        public void RaisedShieldSendsAnEnemyBulletBackAsThePlayers()
        {
            Harness.Fresh();
            Rig game = new Rig();
            Missile m = null;
            // Player 1 (bottom left) holds the shield up; an enemy bullet comes down at it.
            game.At = g => m = Shot(g, 0, 6001, 1, 0, g.player1b.colSphere.Center + new Vector3(0, 0, -120), new Vector3(0, 0, 5));
            string output = Harness.Play(game, Level + "30 1:LS=0,1\n");

            Assert.True(m.alive);
            Assert.Equal(0, m.flag);
            // The shield flips Z exactly (5 to -5), makes the shot player 1's (flag 0) and counts
            // one bounce; health stays 100 and no Bullet_Hit is printed.
            Assert.Equal(-5, m.velocity.Z);
            Assert.Equal(1, m.counter);
            Assert.Equal(100, game.player1b.health);
            Assert.Equal(0, Harness.Count(output, "Bullet_Hit"));
        }

        [Fact]
        public void BounceLimitRetiresARocketAtOnceAndAStandardShotLater()
        {
            Harness.Fresh();
            Rig game = new Rig();
            Missile rocket = null, standard = null;
            // Both flying up at the top wall, whose face is at Z -240.
            game.At = g =>
            {
                // Both start 40 units from the face at Z -240 and close at 5 per frame; the type 5
                // shot, already at counter 4, is retired on its first bounce, while the type 1
                // shot bounces with Z flipped from -5 to 5.
                rocket = Shot(g, 0, 0, 5, 4, new Vector3(-200, 20, -200), new Vector3(0, 0, -5));
                standard = Shot(g, 1, 0, 1, 0, new Vector3(-100, 20, -200), new Vector3(0, 0, -5));
            };
            Harness.Play(game, Level + "20\n");

            Assert.False(rocket.alive);
            Assert.Equal(5, rocket.counter);
            Assert.True(standard.alive);
            Assert.Equal(1, standard.counter);
            Assert.Equal(5, standard.velocity.Z);
        }

        [Fact]
        public void ShootingAPickupGivesItToTheShooter()
        {
            Harness.Fresh();
            Rig game = new Rig();
            Pickup health = null;
            // Level 3 has a health pickup: put it above player 1, who is hurt, and shoot it.
            game.levelProgress = 3;
            game.At = g =>
            {
                health = g.Pickups[0];
                health.alive = true;
                health.counter = 1;
                // The pickup is placed 20 up and 100 toward -Z of player 1, in the path of an
                // upward shot.
                health.position = g.player1b.position + new Vector3(0, 20, -100);
                // The collision sphere's centre is moved to the new position as well.
                health.colSphere.Center = health.position;
                // Health is lowered first so the pickup's gain shows: 50 becomes 80, so this
                // health pickup restores 30.
                g.player1b.health = 50;
            };
            string output = Harness.Play(game, Level + "1 1:RS=0,1+RT\n40\n");

            Assert.Equal(9, health.PickupID);
            Assert.False(health.alive);
            Assert.Equal(1, Harness.Count(output, "pickup_01"));
            Assert.Equal(80, game.player1b.health);
        }
    }
}
