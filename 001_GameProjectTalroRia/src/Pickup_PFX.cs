/*
 * Keeps a small pool of particles. While switched on, each particle spawns after a countdown at an
 * emitter point, drifts for a fixed number of updates and then dies so it can respawn. The owner
 * sets position and alive and calls particleUpdate once per update. The particle array and its
 * settings are fixed at construction.
 */
using System;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace Bullet_Trap
{
    public class Pickup_PFX
    {
        //pointers
        public Game1 PGame = null;
        //content
        public Vector3 position = Vector3.Zero;
        public Vector3 velocity = Vector3.Zero;
        public float scale = 0;
        public float scaleBase = 0;
        public float VelX;

        public bool rotationOn = false;

        public int total = 0;
        public bool alive = false;
        public int lifespan;
        public int NumParticles = 10;

        public Particle[] particle;
        public bool setCounter = false;

        public Model model;


        public Random rand = new Random();

        /// <summary>
        /// Builds NumParticles particles up front with the base scale and a start delay of 0 to 14
        /// updates; the array never changes size afterwards.
        /// </summary>
        public Pickup_PFX(Game1 game, float size, Model texModel, float VelIn, int Num, int life, bool rotate)
        {
            PGame = game;
            model = texModel;
            scaleBase = size;
            VelX = VelIn;
            NumParticles = Num;
            lifespan = life;
            rotationOn = rotate;

            particle = new Particle[NumParticles];
            for (int pc = 0; pc < NumParticles; pc++)
            {
                particle[pc] = new Particle();
                particle[pc].position = position;
                particle[pc].scale = scaleBase;
                particle[pc].rotation = Vector3.Zero;
                particle[pc].starttime = rand.Next(15);
            }
        }



        public void particleUpdate()
        {
            if (alive)
            {
                foreach (Particle p in particle)
                {

                    // setCounter lets at most one particle per pass get a fresh random start delay
                    // of 0 to lifespan - 1. It is cleared again whenever the expiry check below
                    // runs.
                    if (!setCounter)
                    {
                        p.starttime = rand.Next(lifespan);
                        setCounter = true;
                    }
                    if (p.starttime > 0)
                    {
                        p.starttime--;
                    }
                    if (p.starttime < 1 && !p.alive)
                    {



                        if (!rotationOn)
                        {
                            p.position = position;
                            p.position.Y += 5;
                        }
                        else
                        {
                            // With rotation on, particles ignore position and instead start at a
                            // random X from -280 to 279 and Z from -200 to 199, at Y -500.
                            p.position.X = rand.Next(-280, 280);
                            p.position.Z = rand.Next(-200, 200);
                            p.position.Y = -500;
                        }

                        // Next(-1000, 1000) / 100 is a whole number from -10 to 9. With VelX at
                        // 0.3, each horizontal speed is therefore a multiple of 0.3 from -3 to
                        // 2.7, and there is no vertical motion.
                        p.velocity = new Vector3(((rand.Next(-1000, 1000) / 100) * VelX), 0, ((rand.Next(-1000, 1000) / 100) * VelX));
                        p.rotation = Vector3.Zero;

                        p.alive = true;
                        p.lifespan = lifespan;
                        total++;
                    }
                    if (p.alive)
                    {

                        p.position += p.velocity;
                        if (rotationOn)
                        {
                            p.rotation.Y += 0.01f;
                        }
                        else
                        {
                            p.rotation = Vector3.Zero;
                        }
                        // lifespan counts the updates a live particle has left; at zero it is
                        // reset below and waits for its start delay again.
                        p.lifespan--;
                    }
                    if (p.lifespan < 1)
                    {
                        p.velocity = Vector3.Zero;
                        p.rotation = Vector3.Zero;
                        p.alive = false;
                        p.scale = scaleBase;
                        total--;
                        setCounter = false;
                    }

                }
            }
        }
    }
    /// <summary>
    /// Plain data for one particle: Pickup_PFX moves it, and its owner reads position and alive
    /// when drawing.
    /// </summary>
    public class Particle
    {
        public Vector3 position = Vector3.Zero;
        public Vector3 velocity = Vector3.Zero;
        public Vector3 rotation = Vector3.Zero;
        public int lifespan = 50;
        public float scale;
        public int starttime;
        public bool alive = false;

        public Particle() { }
    }
}
