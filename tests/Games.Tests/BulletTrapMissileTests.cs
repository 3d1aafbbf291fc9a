using System;
using System.Collections.Generic;
using Bullet_Trap;
using Microsoft.Xna.Framework;
using Xunit;

namespace Games.Tests
{
    public class BulletTrapMissileTests
    {
        // Boot logo, title, Mission Mode, Stage 1 started: level 1 ("Fish in a barrel"), player 1 at (-320, 200).
        const string Level1 = "120\n1 1:Start\n1\n1 1:A\n1\n1 1:A\n5\n";

        // Runs one action on the frame a level has run `at` frames (every frame if `at` is 0).
        class Rig : Game1
        {
            int frames;
            int at;
            Action<Game1> act;

            public Rig(int at, Action<Game1> act) { this.at = at; this.act = act; }

            protected override void Update(GameTime gameTime)
            {
                base.Update(gameTime);
                if (state == GameState.SPlayerIG && missiles != null && (++frames == at || at == 0))
                    act(this);
            }
        }

        static Missile Shot(Game1 game, int slot, int team, Vector3 at, Vector3 velocity, int counter)
        {
            Missile m = game.missiles[slot];
            m.bulletTeam = m.flag = team;
            m.bulletType = 1;
            m.counter = counter;
            m.position = at;
            m.velocity = velocity;
            m.alive = true;
            return m;
        }

        [Fact]
        public void Job5_RightStickFireDestroysAnEnemy()
        {
            Harness.Fresh();
            // Each enemy's health as it comes out, and where its explosion is put against where it died.
            List<int> spawnHealth = new List<int>();
            List<Vector3> boomOffsets = new List<Vector3>();
            HashSet<Enemy_Basic> seen = new HashSet<Enemy_Basic>(), dead = new HashSet<Enemy_Basic>();
            Game1 game = new Rig(0, g =>
            {
                foreach (Enemy_Basic e in g.ENodes[0].Enemies)
                {
                    if (e.alive && seen.Add(e))
                        spawnHealth.Add(e.health);
                    if (e.boom.alive && dead.Add(e))
                        boomOffsets.Add(e.boom.position - e.position);
                }
            });
            // RB four times to the rail node under the enemy barrel (x = 0), then fire straight up.
            string output = Harness.Play(game, Level1 + "1 1:RB\n12\n1 1:RB\n12\n1 1:RB\n12\n1 1:RB\n12\n500 1:RS=0,1\n");

            int hit = output.IndexOf("cue Bullet_Hit");
            Assert.True(hit >= 0);
            Assert.True(output.IndexOf("cue Big_explosion", hit) > hit);
            Assert.True(game.ENodes[0].numELeft < 3);
            Assert.Equal(110, game.player1b.health);
            // Three basic enemies of 30 health; each blows up where it died.
            Assert.Equal(new[] { 30, 30, 30 }, spawnHealth);
            Assert.Equal(3 - game.ENodes[0].numELeft, boomOffsets.Count);
            Assert.All(boomOffsets, d => Assert.Equal(new Vector3(0, 40, 0), d));
        }

        [Fact]
        public void APlainShotTakingTheFatCannonsMissileIsPlainSized()
        {
            Harness.Fresh();
            // The fat cannon's shot (radius 10) is spent; the player's next plain shot takes the same missile.
            Game1 game = new Rig(10, g => { g.firing.FireFatCannon(g.player1b.turret, 0); g.missiles[0].alive = false; });
            Harness.Play(game, Level1 + "10\n1 1:RS=0,1\n2\n");

            Assert.True(game.missiles[0].alive);
            Assert.Equal(1, game.missiles[0].bulletType);
            Assert.Equal(1, game.missiles[0].colSphere.Radius);
        }

        [Fact]
        public void ABubbleComingOutAtItsNodeReflectsNothingAtTheCentre()
        {
            Harness.Fresh();
            Harness.WriteSave(4);
            Game1 game = new Game1();
            // Level 4 ("They cheat"): bubbled enemies, which never fire, come out at x = -200 and 200
            // while player 1 fires up the middle; no shot may come back at the player.
            Harness.Play(game, Level1 + "1 1:RB\n12\n1 1:RB\n12\n1 1:RB\n12\n1 1:RB\n12\n300 1:RS=0,1\n");

            Assert.Equal(4, game.level);
            Assert.Contains(game.ENodes[0].Enemies, e => e.alive && e.Etype == Enemy_Basic.EnemyType.ShieldE);
            Assert.Equal(110, game.player1b.health);
        }

        [Fact]
        public void ShieldReflectsAnEnemyBulletAndTakesItOver()
        {
            Harness.Fresh();
            Missile m = null;
            Game1 game = new Rig(10, g => m = Shot(g, 0, 6001, new Vector3(-320, 20, 100), new Vector3(0, 0, 5), 0));
            // Shield held up (toward -Z); the enemy bullet comes down at the player.
            Harness.Play(game, Level1 + "40 1:LS=0,1\n");

            Assert.True(m.alive);
            Assert.Equal(0, m.flag);
            Assert.Equal(6001, m.bulletTeam);
            Assert.True(m.velocity.Z < 0);
            Assert.Equal(1, m.counter);
            Assert.Equal(110, game.player1b.health);
        }

        [Fact]
        public void BounceLimitRetiresABullet()
        {
            Harness.Fresh();
            Missile last = null, spare = null;
            Game1 game = new Rig(10, g =>
            {
                last = Shot(g, 0, 0, new Vector3(200, 20, -200), new Vector3(0, 0, -5), 4);
                spare = Shot(g, 1, 0, new Vector3(300, 20, -200), new Vector3(0, 0, -5), 3);
            });
            Harness.Play(game, Level1 + "20\n");

            Assert.False(last.alive);
            Assert.Equal(0, last.flag);
            Assert.True(last.boom.alive);
            Assert.True(spare.alive);
            Assert.Equal(4, spare.counter);
            Assert.True(spare.velocity.Z > 0);
        }

        [Fact]
        public void BlockDiesAtZeroHealth()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // VS Mode, arena 1 ("Roundabout"): player 1 at (-320, 200) fires up into the block row at z = 80.
            Harness.Play(game, "120\n1 1:Start\n1\n1 1:Down\n1\n1 1:A\n1\n1 1:A\n5\n200 1:RS=0,1\n");

            Block_Basic hit = Array.Find(game.Bdef, b => b.position.X == -320 && b.position.Z == 80);
            Block_Basic spared = Array.Find(game.Bdef, b => b.position.X == -80 && b.position.Z == 80);
            Assert.False(hit.alive);
            Assert.True(hit.health <= 0);
            Assert.Equal(-2000, hit.ColBox.Max.X);
            Assert.True(spared.alive);
            Assert.Equal(50, spared.health);
        }

        [Fact]
        public void ReflectedBulletHurtsItsShooter()
        {
            Harness.Fresh();
            Game1 game = new Game1();
            // Player 2 joins at (320, 200) and holds its shield toward player 1; player 1 fires one shot at it.
            string output = Harness.Play(game, Level1 + "1 2:Start\n1\n1 1:RS=1,0 2:LS=-1,0\n260 2:LS=-1,0\n");

            Assert.Contains("cue Bullet_Hit", output);
            Assert.Equal(105, game.player1b.health);
            Assert.Equal(110, game.player2b.health);
        }
    }
}
