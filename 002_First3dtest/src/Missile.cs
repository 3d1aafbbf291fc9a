using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace First3d_test
{
    public class Missile : gameComponent
    {
        public int bulletTeam;
        public int bulletType;
        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 1f);
        public Explosion boom;
        const int bounceLimit = 4;

        public Missile(Game game, ref Camera camera)
            : base(game)
        {
            boom = new Explosion((Game1)game);
        }

        public override void Update(GameTime gameTime)
        {
            Game1 g = (Game1)Game;
            if (boom.alive == true)
            {
                boom.particleUpdate();
            }
            if (alive == true)
            {
                position += velocity;
                colSphere.Center = position;
                boom.position = position;

                HitPlayer(g, g.player1b);
                HitPlayer(g, g.player2b);
                if (alive) g.TestcollisionE(this, g.ENodes);
                if (alive) g.TestcollisionP(this, g.Pickups);

                foreach (Node_Enemy node in g.ENodes)
                {
                    if (node != null) foreach (Enemy_Basic e in node.Enemies)
                    {
                        if (alive && e != null && e.alive && e.delegateNum != flag)
                        {
                            if (e.shieldb != null && Bounce(e.shieldb.ShieldWallb, e.shieldb.ShieldSphereb))
                            {
                                Reflected(e.shieldb, e.delegateNum);
                            }
                            else if (e.ScolSphere.Radius > 0 && BounceBubble(e.ScolSphere))
                            {
                                Reflected(null, e.delegateNum);
                            }
                        }
                    }
                }

                if (alive) WallBounce(g.TopWall, false);
                if (alive) WallBounce(g.BottomWall, false);
                if (alive) WallBounce(g.LeftWall, false);
                if (alive) WallBounce(g.RightWall, false);
                foreach (Block_Basic block in g.Bdef)
                {
                    if (alive) WallBounce(block, true);
                }

                if (alive && (position.X < -400 || position.X > 400 || position.Z < -240 || position.Z > 240))
                {
                    Retire();
                }
            }
            base.Update(gameTime);
        }

        // Never the player whose bullet it is now: its hit test and its shield.
        private void HitPlayer(Game1 g, Player p)
        {
            if (alive && p.alive && p.playerdata != flag)
            {
                g.Testcollision(this, p);
                if (alive && Bounce(p.shieldb.ShieldWallb, p.shieldb.ShieldSphereb))
                {
                    Reflected(p.shieldb, p.playerdata);
                }
            }
        }

        // A shield: the wall plane inside its sphere; the bullet must come from the side away from the sphere's centre.
        private bool Bounce(Plane wall, BoundingSphere sphere)
        {
            Vector3 n = new Vector3(wall.Normal.X, 0, wall.Normal.Z);
            float d = wall.D;
            if (Vector3.Dot(n, sphere.Center) + d > 0)
            {
                n = n * -1;
                d = -d;
            }
            float vn = Vector3.Dot(velocity, n);
            Vector3 off = position - sphere.Center;
            off.Y = 0;
            if (vn < 0 && Vector3.Dot(off, off) < sphere.Radius * sphere.Radius && Vector3.Dot(n, position - velocity) + d >= 0)
            {
                velocity -= n * (2 * vn / Vector3.Dot(n, n));
                return true;
            }
            return false;
        }

        private bool BounceBubble(BoundingSphere bubble)
        {
            Vector3 n = position - bubble.Center;
            n.Y = 0;
            float vn = Vector3.Dot(velocity, n);
            if (vn < 0 && Vector3.Dot(n, n) < bubble.Radius * bubble.Radius)
            {
                velocity -= n * (2 * vn / Vector3.Dot(n, n));
                return true;
            }
            return false;
        }

        private void Reflected(Shield shield, int owner)
        {
            flag = owner;
            if (shield != null)
            {
                shield.model = ((Game1)Game).modelDump.Shield_White;
            }
            Bounced();
        }

        private void WallBounce(Block_Basic block, bool wears)
        {
            if (block != null && block.alive && colSphere.Intersects(block.ColBox))
            {
                Vector3 old = position - velocity;
                position = old;
                colSphere.Center = position;
                if (old.X > block.ColBox.Min.X - colSphere.Radius && old.X < block.ColBox.Max.X + colSphere.Radius)
                {
                    velocity.Z = -velocity.Z;
                }
                else
                {
                    velocity.X = -velocity.X;
                }
                if (wears)
                {
                    block.health -= 10;
                    if (block.health <= 0)
                    {
                        block.alive = false;
                        block.ColBox = new BoundingBox(new Vector3(-2010, -2010, -2010), new Vector3(-2000, -2000, -2000));
                    }
                }
                Bounced();
            }
        }

        private void Bounced()
        {
            counter++;
            if (counter > bounceLimit)
            {
                Retire();
            }
        }

        private void Retire()
        {
            boom.alive = true;
            alive = false;
            flag = 0;
        }

        public override void Draw(GameTime gameTime)
        {
            if (alive == true)
            {
                ((Game1)Game).DrawGameComponent(this);
            }
            if (boom.alive == true)
            {
                for (int i = 0; i < boom.NumParticles; i++)
                {
                    if (boom.particle[i].alive == true)
                    {
                        ((Game1)Game).DrawExplosion(ref boom.particle[i], boom);
                    }
                }
            }
            base.Draw(gameTime);
        }
    }
}
