/*
 * Emits a short trail from a pool of ten particles that spawn at the emitter's position. While
 * alive, each particleUpdate counts down the start delay of each dead particle. A particle whose
 * delay is spent respawns 5 units above the emitter with a lifespan of 15, and live particles
 * shrink until they expire and return to the pool. The owner sets alive and position before each
 * call and draws the live particles itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bullet_Trap
{
    public class Partical_Trail
    {
        //global varibles
        public float scale;
        public int total;

        public bool alive;

        public Particle[] particle;

        public bool setCounter;

        public Model model;

        public Vector3 position = Vector3.Zero;
        public Vector3 velocity = Vector3.Zero;

        public int NumParticles = 10;
        public Random rand = new Random();

        //Constructor
        public Partical_Trail(Game game)
        {
            //Define our game objects
            model = game.Content.Load<Model>("Models/Particle_Def_R");
             particle = new Particle[NumParticles];

             for (int i = 0; i < NumParticles; i++)
             {
                    particle[i] = new Particle();
                    particle[i].position = position;
                    particle[i].scale = 0.4f;
                    particle[i].rotation = Vector3.Zero;
                    // Random delays of 0 to 14 stagger the first spawns.
                    particle[i].starttime = rand.Next(15);
             }
        }
        //Partical Updates

        public void particleUpdate()
        {
            if (alive)
            {
                // Writing through the foreach variable is only allowed for a reference type, so
                // these assignments change the pooled particles themselves.
                foreach (Particle part in particle)
                {
                    // Only one particle gets a fresh random delay per expiry: setCounter is set
                    // after that reroll and cleared only when a particle dies.
                    if (!setCounter)
                    {
                        part.starttime = rand.Next(15);
                        setCounter = true;
                    }

                    if (part.starttime > 0)
                    {
                        part.starttime -= 1;
                    }

                    if (part.starttime < 1 && part.alive == false)
                    {
                        part.velocity = Vector3.Zero;
                        part.position = position;
                        part.position.Y += 5f;
                        part.rotation = Vector3.Zero;
                        part.alive = true;
                        part.lifespan = 15;
                        total++;
                    }

                    if (part.alive)
                    {
                        part.rotation = Vector3.Zero;
                        part.lifespan -= 1;
                        // Removing a sixteenth each update shrinks a particle from 0.4 to about
                        // 0.16 over its life.
                        part.scale -= part.scale / 16f;
                    }

                    if (part.lifespan < 1)
                    {
                        part.velocity = Vector3.Zero;
                        part.rotation = Vector3.Zero;
                        part.alive = false;
                        part.scale = 0.4f;
                        total -= 1;
                        setCounter = false;
                    }
                }
            }
        }
    }
}
