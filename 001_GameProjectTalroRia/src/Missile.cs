/*
 * Moves one bullet a frame and settles what it meets. Updatebullets steps the position and runs
 * the game's hit tests on players and enemy nodes. It then reflects the bullet off shields, enemy
 * bubbles, the outer walls and live blocks, and retires it past the arena edge. Every reflection
 * passes through Bounce, which counts them and retires the bullet past the limit. Retire starts
 * the explosion, which Drawbulletparticles draws along with the trail.
 */
using System;
using Microsoft.Xna.Framework;

namespace Bullet_Trap
{
    public class Missile : gameComponent
    {
        public int bulletTeam;//who fired it: 0, 9 or an enemy delegate number
        public int bulletType;//1 standard ... 7 shock
        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 1);
        public Explosion boom;
        Partical_Trail trail;
        const int bounceLimit = 4;//counter past this retires the bullet
        const float arenaX = 420, arenaZ = 280;//past the outer walls a bullet is gone

        public Missile(Game game)
            : base(game)
        {
            boom = new Explosion(game1, 8);
            trail = new Partical_Trail(game);
        }

        public void Updatebullets()
        {
            if (boom.alive)
            {
                boom.particleUpdate();
            }
            if (alive)
            {
                Vector3 old = position;
                position += velocity;
                colSphere.Center = position;
                // Each later test runs only if the bullet survived the earlier ones.
                game1.Testcollision(this, game1.player1b);
                if (alive)
                    game1.Testcollision(this, game1.player2b);
                if (alive)
                    game1.TestcollisionE(this, game1.ENodes);
                if (alive)
                {
                    // Shields compare the position before and after this step, so a bullet that
                    // crosses one within a single frame is still caught.
                    ShieldTest(game1.player1b.shieldb, game1.player1b.alive, old);
                    ShieldTest(game1.player2b.shieldb, game1.player2b.alive, old);
                    foreach (Node_Enemy node in game1.ENodes)
                    {
                        if (node != null)
                        {
                            foreach (Enemy_Basic enemy in node.Enemies)
                            {
                                if (enemy != null && enemy.alive)
                                {
                                    ShieldTest(enemy.shieldb, true, old);
                                    BubbleTest(enemy, old);
                                }
                            }
                        }
                    }
                }
                WallTest(game1.TopWall, old);
                WallTest(game1.BottomWall, old);
                WallTest(game1.LeftWall, old);
                WallTest(game1.RightWall, old);
                foreach (Block_Basic block in game1.Bdef)
                {
                    // WallTest returns true on any contact, even when Bounce retired the bullet on
                    // that contact, so the block still takes damage.
                    if (block != null && block.alive && WallTest(block, old))
                    {
                        block.health -= (bulletType == 4 || bulletType == 5 || bulletType == 6) ? 10 : 5;
                        if (block.health <= 0)
                        {
                            block.alive = false;
                            // The dead block's box is parked far outside the arena so later tests
                            // miss it.
                            block.ColBox.Min = new Vector3(-2010, -2010, -2010);
                            block.ColBox.Max = new Vector3(-2000, -2000, -2000);
                        }
                    }
                }
                // 420 by 280 are the outer edges of the wall boxes, so this catches only bullets
                // that got past them.
                if (alive && (Math.Abs(position.X) > arenaX || Math.Abs(position.Z) > arenaZ))
                {
                    Retire();
                }
                if (!alive)
                {
                    boom.position = position;
                }
            }
            trail.alive = alive;
            trail.position = position;
            trail.particleUpdate();
        }

        //a plane shield inside its sphere: reflects a bullet crossing it, the shield's owner takes the bullet
        void ShieldTest(Shield shield, bool ownerAlive, Vector3 old)
        {
            // flag remembers what last reflected the bullet, so the same shield cannot flip it
            // back while it is still inside the sphere.
            if (alive && shield != null && ownerAlive && flag != shield.TeamID)
            {
                Vector3 n = shield.ShieldWallb.Normal;
                // Signed distances of the old and new position to the shield plane; a sign change
                // means this step crossed it. Example: normal (0,0,1), D -100, z 98 then 103 give
                // -2 and 3.
                float d0 = Vector3.Dot(n, old) + shield.ShieldWallb.D;
                float d1 = Vector3.Dot(n, position) + shield.ShieldWallb.D;
                if ((d0 > 0) != (d1 > 0) && colSphere.Intersects(shield.ShieldSphereb) && Bounce(Reflect(n), old))
                {
                    flag = shield.TeamID;
                    shield.model = game1.modelDump.Shield_White;
                }
            }
        }

        //a shield bubble: reflects a bullet heading into it
        void BubbleTest(Enemy_Basic enemy, Vector3 old)
        {
            Vector3 n = position - enemy.ScolSphere.Center;
            n.Y = 0;
            // A dot product below zero means the bullet is moving toward the centre, which also
            // keeps n non-zero for the division in Reflect.
            if (alive && flag != enemy.delegateNum && enemy.ScolSphere.Radius > 0 && Vector3.Dot(velocity, n) < 0
                && colSphere.Intersects(enemy.ScolSphere) && Bounce(Reflect(n), old))
            {
                flag = enemy.delegateNum;
            }
        }

        //bounces off a wall or block box; true when hit
        bool WallTest(Block_Basic wall, Vector3 old)
        {
            if (!alive || wall == null || !colSphere.Intersects(wall.ColBox))
            {
                return false;
            }
            // inX and inZ tell whether the previous centre lay within the box's X or Z span,
            // widened by the radius. Within X means it entered through a Z face, so only Z flips;
            // within neither (a corner) flips both; within both reverses the whole velocity.
            // Example: top wall Z -280..-240, old (0,-235), radius 1 gives inX true, inZ false, so
            // Z is negated.
            bool inX = old.X > wall.ColBox.Min.X - colSphere.Radius && old.X < wall.ColBox.Max.X + colSphere.Radius;
            bool inZ = old.Z > wall.ColBox.Min.Z - colSphere.Radius && old.Z < wall.ColBox.Max.Z + colSphere.Radius;
            Bounce(inX && inZ ? -velocity : new Vector3(inX ? velocity.X : -velocity.X, velocity.Y, inZ ? velocity.Z : -velocity.Z), old);
            return true;
        }

        Vector3 Reflect(Vector3 n)
        {
            // Mirrors velocity across a plane with normal n of any length. Example: velocity
            // (3,0,-4), n (0,0,2) give dot -8 and n·n 4, so the result is (3,0,4).
            return velocity - 2 * Vector3.Dot(velocity, n) / Vector3.Dot(n, n) * n;
        }

        //counts a bounce: the bullet steps back and takes velocity v, or retires past the bounce limit
        bool Bounce(Vector3 v, Vector3 old)
        {
            // With a limit of 4, the fifth bounce retires the bullet instead of reflecting it; the
            // false result stops ShieldTest and BubbleTest from setting flag.
            counter++;
            if (counter > bounceLimit)
            {
                Retire();
                return false;
            }
            velocity = v;
            // Stepping back to the old position keeps the bullet from starting the next frame
            // inside what it hit.
            position = old;
            colSphere.Center = position;
            rotation.Y = (float)Math.Atan2(-velocity.X, -velocity.Z);
            return true;
        }

        void Retire()
        {
            alive = false;
            flag = 0;
            boom.Type = 0;
            boom.alive = true;
        }

        public void Drawbulletparticles()
        {
            if (boom.alive)
            {
                for (int i = 0; i < boom.NumParticles; i++)
                {
                    if (boom.particle[i].alive)
                    {
                        game1.DrawExplosion(ref boom.particle[i], boom);
                    }
                }
            }
            if (trail.alive)
            {
                // Team 0 draws the red trail, 9 the blue one, and any other value the enemy trail.
                trail.model = bulletTeam == 0 ? game1.modelDump.TrailR : bulletTeam == 9 ? game1.modelDump.TrailB : game1.modelDump.TrailE;
                for (int i = 0; i < trail.NumParticles; i++)
                {
                    if (trail.particle[i].alive)
                    {
                        game1.DrawPTrail(ref trail.particle[i], trail);
                    }
                }
            }
        }
    }
}
