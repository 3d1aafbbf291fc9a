/*
 * Runs one explosion effect over a fixed pool of Particle objects, advancing them one step each
 * time particleUpdate is called while alive is true. Type picks the behaviour: 0 runs updateS, a
 * short flat spray that shrinks, and 1 runs updateE, a slower spinning burst that grows and swaps
 * the shared model through a colour sequence. Any particle that is not alive is respawned at the
 * explosion's position on the next step. When a particle expires, the explosion's own alive flag
 * is cleared, and updateE also drops Type back to 0, so the caller must set position, Type and
 * alive again before the next burst.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace First3d_test
{
    public class Explosion
    {
        #region variables
        public Model model;
        public Vector3 position = Vector3.Zero;
        public Vector3 velocity = Vector3.Zero;
        public float scale = 1f;
        public int NumParticles = 8;
        public int aliveDelay = 20;
        public int total;
        public bool alive;
        public int Type;
        public Particle[] particle;
        public Random rand = new Random();
        private Game1 passgame;
        #endregion
        #region Contructors
        public Explosion(Game1 gamepass)
        {
            passgame = gamepass;
            // The pool size is read once here, after field initializers have run, so it holds 8
            // particles; changing NumParticles later does not resize the array.
            particle = new Particle[NumParticles];
            // Starting model; updateE replaces it while it runs.
            model = passgame.modelDump.TrailD;
            for (int i = 0; i < NumParticles; i++)
            {
                particle[i] = new Particle();
                // position is still Vector3.Zero at this point, because callers can only set it
                // after construction.
                particle[i].position = position;
                particle[i].scale = 1;
                particle[i].rotation = Vector3.Zero;
            }


                      

        }
        #endregion
        #region Functions
        public void particleUpdate()
        {
            if (alive)
            {
                if (Type == 0) updateS();
                else if (Type == 1)updateE();
                
            }
        }
        #region updates
        private void updateS()
        {
            foreach (Particle p in particle)
            {
                if (!p.alive)
                {
                    // The integer division runs before the float cast, so each of X and Z is a
                    // whole number from -10 to 9; for example, 457/100 gives 4.
                    p.velocity = new Vector3((float)(rand.Next(-1000, 1000) / 100), 0, (float)(rand.Next(-1000, 1000) / 100));
                    p.position = position;
                    p.position.Z += 10;
                    p.rotation = Vector3.Zero;
                    p.alive = true;
                    p.lifespan = 10;
                    total++;
                }

                if (p.alive)
                {

                    
                    p.position += p.velocity;
                    p.rotation = Vector3.Zero;
                    p.lifespan--;
                    // Shrinks the particle by a quarter each step: 1, 0.75, 0.5625, and so on,
                    // reaching about 0.056 after the 10 steps of its lifespan.
                    p.scale = p.scale - (p.scale / 4);
                   

                }

                if (p.lifespan < 1)
                {
                    p.velocity = Vector3.Zero;
                    p.rotation = Vector3.Zero;
                    p.alive = false;
                    p.scale = 1;
                    // Clearing the explosion's flag stops particleUpdate from calling either
                    // update path again until the caller revives it.
                    this.alive = false;
                    total--;
                }

            }
            
        }
        private void updateE()
        {
            foreach (Particle p in particle)
            {
                if (!p.alive)
                {
                    p.velocity = new Vector3((float)(rand.Next(-1000, 1000) / 100), 0, (float)(rand.Next(-1000, 1000) / 100));
                    // Scales the spread down to between -1 and 0.9 per axis, so this burst drifts
                    // more slowly than updateS.
                    p.velocity = p.velocity/10;
                    p.position = position;
                    p.position.Y += 10;
                    p.rotation = Vector3.Zero;
                    // Random starting spin of 1 to 999 divided by 63, about 0.016 to 15.9 radians.
                    p.rotation.Y = passgame.r.Next(1,1000) / 63f;
                    p.alive = true;
                    p.scale = .8f;
                    p.lifespan = 30;
                    total++;
                }

                if (p.alive)
                {
                    // model is shared by all particles, so these checks fire on the step each
                    // particle reaches the value: white on the first step after spawn, then yellow
                    // at 25, red at 20 and the dark model at 10.
                    if (p.lifespan == 30)
                    {
                        model = passgame.modelDump.ExploW;
                    }
                    if (p.lifespan == 25)
                    {
                        model = passgame.modelDump.ExploY;
                    }
                    if (p.lifespan == 20)
                    {
                        model = passgame.modelDump.ExploR;
                    }
                    if (p.lifespan == 10)
                    {
                        model = passgame.modelDump.ExploD;
                    }

                    p.position += p.velocity;
                    p.rotation.Y += .2f;
                    p.lifespan--;
                    // Grows by 1% per step; starting from 0.8, 30 steps reach only about 1.08, so
                    // the cap of 3 is not hit within one lifespan.
                    if (p.scale < 3)
                        p.scale = p.scale + (p.scale / 100);
                }

                if (p.lifespan < 1)
                {
                    p.velocity = Vector3.Zero;
                    p.rotation = Vector3.Zero;
                    p.alive = false;
                    p.scale = 1;
                    this.alive = false;
                    // Returns the explosion to the updateS behaviour for its next use.
                    this.Type = 0;
                    total--;
                }

            }
        }
        #endregion
        #endregion
    }
}
