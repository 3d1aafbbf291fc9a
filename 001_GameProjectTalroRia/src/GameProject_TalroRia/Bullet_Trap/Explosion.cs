/*
 * Runs a particle burst of a fixed number of Particle objects around an emitter position.
 * particleUpdate advances it one step per call while alive is true. Type picks the behaviour: 0
 * respawns particles that drift sideways and shrink away, while 1 is a slower, spinning burst
 * whose shared model steps through several explosion models as lifespans count down. total counts
 * the particles currently live; it rises on each spawn and falls on each expiry. The constructor
 * leaves alive false and Type 0, so updates do nothing until a caller sets alive.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

using System;

namespace Bullet_Trap
{
    public class Explosion
    {
         
                public Vector3 position = Vector3.Zero;
                public Model model;
                public Vector3 velocity = Vector3.Zero;
                public float scale = 2;
                public float startScale = 2; 
                public int total;
                public int NumParticles = 7;
                public bool alive;
                public int aliveDelay = 20;
                /// <summary>
                /// Holds NumParticles entries, each created once in the constructor and then reused
                /// by resetting its fields rather than replacing it.
                /// </summary>
                public Particle[] particle;
                public int Type; //0 - small //1 - Big
                /// <summary>
                /// Scales the random drift of small-burst particles only; updateE ignores it.
                /// </summary>
                public int Vmult = 1;
                Game1 passgame;
                public Random rand = new Random();

                /// <summary>
                /// numparts overrides the default of 7 and fixes the array size. Particles start at
                /// position, which is still Vector3.Zero here because field initializers run before
                /// this body. The emitter's model starts as TrailD.
                /// </summary>
                public Explosion(Game1 gamepass, int numparts)
                {
                        this.passgame = gamepass;
                        NumParticles = numparts;
                        particle = new Particle[NumParticles];

                        model = passgame.modelDump.TrailD;

                        for (int i = 0; i < NumParticles; i++)
                        {
                            particle[i] = new Particle();
                            particle[i].position = position;
                            particle[i].scale = startScale;    
                            particle[i].rotation = Vector3.Zero;
                        }
                }

                /// <summary>
                /// Does nothing while alive is false, and also does nothing for any Type other than
                /// 0 or 1.
                /// </summary>
                public void particleUpdate()
                {
                    if (alive)
                    {
                    if(Type == 0)        //small explosion
                        updateS();    
                    else if(Type == 1)    //big explosion
                        updateE();
                    }//if(alive)
                }
                void updateS()
                { 
                    foreach (Particle part in particle)
                            {
                                // A dead particle respawns at the emitter with a random drift on X
                                // and Z. rand.Next(-1000, 1000) / 100 is integer division, so each
                                // axis gets a whole number from -10 to 9 before Vmult; for
                                // example, 437 gives 4.
                                if (part.alive == false)
                                {   
                                    //random drift
                                    part.velocity = new Vector3((rand.Next(-1000, 1000) / 100) * Vmult,0, (rand.Next(-1000, 1000) / 100) * Vmult);

                                    //assign position to emitter's position
                                    part.position = position;
                                    // Small-burst spawns are offset by +10 on Z from the emitter.
                                    part.position.Z += 10;
                                    part.rotation = Vector3.Zero;
                                    part.alive = true;
                                    part.scale = startScale;
                                    // The spawn pass does not decrement lifespan, so a particle
                                    // stays live for the spawn update plus 15 more.
                                    part.lifespan = 15;
                                    total++;
                                }
                                else
                                {   
                                    part.position += part.velocity;
                                    part.rotation = Vector3.Zero;
                                    part.lifespan--;
                                    // Scale shrinks by a quarter each update: from 2 it goes to
                                    // 1.5, then 1.125, and is about 0.03 by expiry.
                                    part.scale -= part.scale / 4;
                                }

                                // Expired particles are parked with a tiny scale and alive false,
                                // so they respawn on the next call; the lifespan of 10 set here is
                                // overwritten at respawn.
                                if (part.lifespan < 1)
                                {   //revert to neutral position and count off
                                    part.velocity = Vector3.Zero;
                                    part.rotation = Vector3.Zero;
                                    part.alive = false;
                                    part.lifespan = 10;
                                    part.scale = .01f;
                                    this.total--;
                                }
                            }//for each
                    // The small burst ends only when a pass leaves no particle counted in total.
                    if (total < 1)
                    {
                        alive = false;
                    }
                }
                /// <summary>
                /// A particle is spawned and then advanced in the same pass, because the alive
                /// check below runs right after the spawn block.
                /// </summary>
                void updateE() 
                {
                    foreach (Particle part in particle)
                    {
                        if (part.alive == false)
                        {
                            //random drift
                            part.velocity = new Vector3(rand.Next(-1000, 1000) / 100, 0, rand.Next(-1000, 1000) / 100);
                            // Dividing the whole-number drift by 10 gives each axis -1.0 to 0.9
                            // units per update.
                            part.velocity = part.velocity / 10;
                            //assign position to emitter's position
                            part.position = position;
                            // This burst offsets spawns by +10 on Y instead of Z.
                            part.position.Y += 10;
                            part.rotation = Vector3.Zero;
                            // Gives a random starting spin about Y: Next(1, 1000) / 63f ranges
                            // from about 0.016 to 15.84.
                            part.rotation.Y = passgame.r.Next(1, 1000) / 63f;
                            part.alive = true;
                            part.scale = 2;
                            part.lifespan = 30;
                            total++;
                        }//if alive false
                        if (part.alive == true)
                        {
                            // model belongs to the whole explosion, so the last particle in the
                            // loop to pass one of these lifespans sets the shown model. A particle
                            // hits 30 on its spawn pass, then 25, 20 and 10 as it counts down.
                            if (part.lifespan == 30)
                            {
                                model = passgame.modelDump.ExploW;
                            }
                            if (part.lifespan == 25)
                            {
                                model = passgame.modelDump.ExploY;
                            }
                            if (part.lifespan == 20)
                            {
                                model = passgame.modelDump.ExploR;
                            }
                            if (part.lifespan==10)
                            {
                                model = passgame.modelDump.ExploD;
                            }

                            part.position += part.velocity;
                            part.rotation.Y += .2f;
                            part.lifespan--;
                            
                            // Live particles grow by 1% per update while under 4; for example, 2
                            // becomes 2.02 and then 2.0402.
                            if (part.scale < 4)
                            {
                                part.scale += part.scale / 100;
                            }
                            else
                            {
                                part.scale = .01f;
                            }
                        }// if part live

                        // The first particle to expire ends the whole explosion and switches Type
                        // back to 0, so particleUpdate stops advancing the rest. lifespan is left
                        // at 0 here and replaced at the next spawn.
                        if (part.lifespan < 1)
                        {   //revert to neutral position and count off
                            part.velocity = Vector3.Zero;
                            part.rotation = Vector3.Zero;
                            part.alive = false;
                            part.scale = 2;
                            this.alive = false;
                            this.Type = 0;
                            this.total--;
                        }

                        
                    }//foreach particle
                }
    }//class
}
//namespace
