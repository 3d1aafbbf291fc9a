/*
 * Shows a pickup that alternates between a shown phase and a hidden phase, each lasting about
 * LifeSpan updates, with a particle effect following it while shown. The constructor picks a model
 * from PickupID and builds its Pickup_PFX effect. Update counts frames, and once the count passes
 * LifeSpan it either hides a shown pickup or respawns a hidden one, optionally at a random node
 * from Game1's NodesA or NodesB lists. Pickups with PickupID 0 also roll a new sub-type and model
 * on each respawn. Draw passes the pickup itself and each live particle to Game1's drawing
 * methods.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bullet_Trap
{
    public class Pickup : gameComponent
    {
        /// <summary>
        /// Counter climbs by one per update, and the phase toggles only on the update where it
        /// exceeds this value; counting from 1, that takes 360 increments, after which counter
        /// restarts at 1.
        /// </summary>
        private int LifeSpan = 360;
        private float TS = 39.6f;//Tower Size
        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 0);

        public Model HealthPU;
        public Pickup_PFX PUPOP;
        /// <summary>
        /// In the constructor, 0 and 1 give the standard model, 2 to 6 the weapon models and 9 the
        /// health model. A value of 0 also makes Update roll a random sub-type on every respawn.
        /// </summary>
        public int PickupID = 0;
        /// <summary>
        /// Sub-type rolled for PickupID 0 pickups; here it only chooses the model.
        /// </summary>
        public int PUSubID = 0;
        /// <summary>
        /// When this is 1, each respawn moves the pickup to a random node; any other value respawns
        /// it where it already is.
        /// </summary>
        public int RNDMode;

        public Pickup(Game game, int PUID, int RNDin)
            : base(game)
        {
            PickupID = PUID;
            RNDMode = RNDin;
            // Effect settings as passed: particle size 0.8, the TrailD model, velocity factor 0.3,
            // 10 particles, an 8-update particle life and no rotation. With these, particles spawn
            // just above the pickup and drift sideways.
            PUPOP = new Bullet_Trap.Pickup_PFX((Game1)Game, 0.8f, ((Game1)Game).modelDump.TrailD, 0.3f, 10, 8, false);
            // Starting point 20 units up; a pickup with RNDMode 1 leaves it on its first respawn.
            position = new Vector3(0, 20, -0);
            scale = 0.5f;


            // IDs with no case here, such as 7 or 8, leave model unchanged by this switch.
            switch (PickupID)
            {
                case 0://Main power up Default
                    {
                        model = ((Game1)Game).modelDump.PUstandard;
                        break;
                    }
                case 1://Standard
                    {
                        model = ((Game1)Game).modelDump.PUstandard;
                        break;
                    }
                case 2://Trip Parallel
                    {
                        model = ((Game1)Game).modelDump.PUtriParrallel;
                        break;
                    }
                case 3://Trishot
                    {
                        model = ((Game1)Game).modelDump.PUtriShot;
                        break;
                    }
                case 4://Fat Cannon
                    {
                        model = ((Game1)Game).modelDump.PUfatCannon;
                        break;
                    }
                case 5://Explosive
                    {
                        model = ((Game1)Game).modelDump.PUexplosive;
                        break;
                    }
                case 6://wallCannon
                    {
                        model = ((Game1)Game).modelDump.PUwallCannon;
                        break;
                    }
                case 9://Health Powerup
                    {
                        model = ((Game1)Game).modelDump.PUHealth;
                        break;
                    }
            }
            colSphere = setupCollision(colSphere);
        }
        public override void Initialize()
        {
            base.Initialize();
        }
        public override void Update(GameTime gameTime)
        {

            // On updates at or below LifeSpan the pickup only counts and updates its particles.
            // The update that passes LifeSpan toggles the phase instead, so the effect skips that
            // one particle update.
            if (counter > LifeSpan)
            {
                if (alive == false)
                {
                    if (PickupID == 0)
                    {
                        // Next(1, 8) excludes its upper bound, so the roll is 1 to 7. Here 7 gives
                        // the health model, whereas in the constructor health is ID 9.
                        PUSubID = ((Game1)Game).r.Next(1, 8);// used when pickupID = 0
                        switch (PUSubID)
                        {
                            case 0://Main power up Default
                                {
                                    model = ((Game1)Game).modelDump.PUstandard;
                                    break;
                                }
                            case 1://Standard
                                {
                                    model = ((Game1)Game).modelDump.PUstandard;
                                    break;
                                }
                            case 2://Trip Parallel
                                {
                                    model = ((Game1)Game).modelDump.PUtriParrallel;
                                    break;
                                }
                            case 3://Trishot
                                {
                                    model = ((Game1)Game).modelDump.PUtriShot;
                                    break;
                                }
                            case 4://Fat Cannon
                                {
                                    model = ((Game1)Game).modelDump.PUfatCannon;
                                    break;
                                }
                            case 5://Explosive
                                {
                                    model = ((Game1)Game).modelDump.PUexplosive;
                                    break;
                                }
                            case 6://wallCannon
                                {
                                    model = ((Game1)Game).modelDump.PUwallCannon;
                                    break;
                                }
                            case 7://Health Powerup
                                {
                                    model = ((Game1)Game).modelDump.PUHealth;
                                    break;
                                }
                        }
                        ((Game1)Game).r.Next(0, ((Game1)Game).numNodesA);
                        // For random placement in multiplayer or co-op, a coin flip picks NodesA
                        // or NodesB, then a random node from that list; in single play only NodesA
                        // is used. Y is raised by 20 so the pickup floats above the node, and the
                        // collision sphere's centre moves with it.
                        if (RNDMode == 1)
                        {
                            if (((Game1)Game).state == Bullet_Trap.Game1.GameState.MPlayerIG)
                            {
                                if (((Game1)Game).r.Next(0, 2) == 0)
                                {
                                    position = ((Game1)Game).NodesA[((Game1)Game).r.Next(0, ((Game1)Game).numNodesA)].position;
                                    position.Y += 20;
                                    colSphere.Center = position;
                                    alive = true;
                                    counter = 1;
                                }
                                else
                                {
                                    position = ((Game1)Game).NodesB[((Game1)Game).r.Next(0, ((Game1)Game).numNodesB)].position;
                                    position.Y += 20;
                                    colSphere.Center = position;
                                    alive = true;
                                    counter = 1;
                                }
                            }
                            else
                            {
                                if (((Game1)Game).CoOp)
                                {
                                    if (((Game1)Game).r.Next(0, 2) == 0)
                                    {
                                        position = ((Game1)Game).NodesA[((Game1)Game).r.Next(0, ((Game1)Game).numNodesA)].position;
                                        position.Y += 20;
                                        colSphere.Center = position;
                                        alive = true;
                                        counter = 1;
                                    }
                                    else
                                    {
                                        position = ((Game1)Game).NodesB[((Game1)Game).r.Next(0, ((Game1)Game).numNodesB)].position;
                                        position.Y += 20;
                                        colSphere.Center = position;
                                        alive = true;
                                        counter = 1;
                                    }
                                }
                                else
                                {
                                    position = ((Game1)Game).NodesA[((Game1)Game).r.Next(0, ((Game1)Game).numNodesA)].position;
                                    position.Y += 20;
                                    colSphere.Center = position;
                                    alive = true;
                                    counter = 1;
                                }
                            }
                        }
                        else
                        {
                            // Without random placement, the pickup reappears where it was.
                            colSphere.Center = position;
                            alive = true;
                            counter = 1;
                        }
                    }


                    // This placement runs for every pickup, including PickupID 0 ones already
                    // placed above, so for those the node chosen here is where the pickup ends up.
                    if (RNDMode == 1)
                    {
                        if (((Game1)Game).state == Bullet_Trap.Game1.GameState.MPlayerIG)
                        {
                            if (((Game1)Game).r.Next(0, 2) == 0)
                            {
                                position = ((Game1)Game).NodesA[((Game1)Game).r.Next(0, ((Game1)Game).numNodesA)].position;
                                position.Y += 20;
                                colSphere.Center = position;
                                alive = true;
                                counter = 1;
                            }
                            else
                            {
                                position = ((Game1)Game).NodesB[((Game1)Game).r.Next(0, ((Game1)Game).numNodesB)].position;
                                position.Y += 20;
                                colSphere.Center = position;
                                alive = true;
                                counter = 1;
                            }
                        }
                        else
                        {
                            if (((Game1)Game).CoOp)
                            {
                                if (((Game1)Game).r.Next(0, 2) == 0)
                                {
                                    position = ((Game1)Game).NodesA[((Game1)Game).r.Next(0, ((Game1)Game).numNodesA)].position;
                                    position.Y += 20;
                                    colSphere.Center = position;
                                    alive = true;
                                    counter = 1;
                                }
                                else
                                {
                                    position = ((Game1)Game).NodesB[((Game1)Game).r.Next(0, ((Game1)Game).numNodesB)].position;
                                    position.Y += 20;
                                    colSphere.Center = position;
                                    alive = true;
                                    counter = 1;
                                }
                            }
                            else
                            {
                                position = ((Game1)Game).NodesA[((Game1)Game).r.Next(0, ((Game1)Game).numNodesA)].position;
                                position.Y += 20;
                                colSphere.Center = position;
                                alive = true;
                                counter = 1;
                            }
                        }
                    }
                    else
                    {
                        colSphere.Center = position;
                        alive = true;
                        counter = 1;
                    }

                    // The particle effect starts at the new spot and switches on together with the
                    // pickup.
                    PUPOP.position = position;
                    PUPOP.alive = true;
                }
                else if (alive == true)
                {
                    // Hiding the pickup also turns the effect off, so particleUpdate does nothing
                    // until the next respawn. Counter restarts at 1 to time the hidden phase.
                    alive = false;
                    PUPOP.alive = false;
                    counter = 1;
                }
            }
            else
            {
                counter++;
                // Draw overwrites PUPOP.position with each drawn particle's position, so resetting
                // it here each update keeps new particles spawning at the pickup rather than at
                // the last drawn particle.
                PUPOP.position = position;
                PUPOP.particleUpdate();
            }
        }
        public override void Draw(GameTime gameTime)
        {
            //only draw if alive
            if (alive)
            {
                ((Game1)Game).DrawGameComponentAdd(this);
            }

            if (PUPOP.alive)
            {
                for (int pc = 0; pc < PUPOP.NumParticles; pc++)
                {
                    if (PUPOP.particle[pc].alive)
                    {
                        // Each live particle's position is copied into PUPOP.position just before
                        // it is passed to DrawPickup_PFX along with the effect.
                        PUPOP.position = PUPOP.particle[pc].position;
                        ((Game1)Game).DrawPickup_PFX(ref PUPOP.particle[pc], PUPOP);
                    }
                }
            }
            base.Draw(gameTime);
        }
    }
}
