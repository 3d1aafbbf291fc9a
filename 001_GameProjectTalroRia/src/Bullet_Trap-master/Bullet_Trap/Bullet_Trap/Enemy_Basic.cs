/*
 * Runs one enemy unit for an XNA game. The constructor picks a model, health and optional Turret
 * and Shield components from a numeric type. Each Update grows the unit into view, moves it in a
 * straight line and keeps its collision spheres on its position. It also bounces the unit off
 * blocks, constraints and the four walls by stepping back and choosing a new axis-aligned heading.
 * Armed types aim their turret at one of two player units and fire on a randomized frame counter
 * through the game's firing object, and shielded types keep a shield plane between themselves and
 * that player. Draw hands the enemy, turret and shield to the game's draw helpers, chosen by
 * hitCounter and type, and renders any live explosion particles.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bullet_Trap
{
    public class Enemy_Basic : gameComponent
    {
        /// <summary>
        /// Constructor input values run one above these: ETypeInput 1 gives BasicE (0) and 10 gives
        /// Boss (9).
        /// </summary>
        public enum EnemyType : int
        {
            BasicE = 0,
            ShockE = 1,
            ShieldE = 2,
            TurretE = 3,
            DangerE = 4,
            MasterE = 5,
            RocketE = 6,
            RocShldE = 7,
            RocMasE = 8,
            Boss = 9,
        };


        //spawn delay
        public int aliveDelay;
        /// <summary>
        /// Starting value only; the constructor replaces it for every input, with 50 for any
        /// unrecognised one.
        /// </summary>
        public int health = 100;
        /// <summary>
        /// Set to health at the start of each Update, so it holds the value health had when that
        /// update began.
        /// </summary>
        public int Ohealth = 100;
        /// <summary>
        /// Per-step growth amount, equal to the final scale divided by ten; the constructor shows
        /// the numbers.
        /// </summary>
        private float scalefactor;
        /// <summary>
        /// Counts growth steps; Update grows the model while this is below 10, so starting from 1
        /// it grows nine times.
        /// </summary>
        public int ScaleCount = 1;
        /// <summary>
        /// Counted down by one per alive Update; while above zero, Draw uses the Add draw helpers
        /// instead of the usual ones.
        /// </summary>
        public int hitCounter;

        /// <summary>
        /// Only created for TurretE, DangerE, RocShldE and Boss; null for the other types, which is
        /// why Update and Draw check it before use.
        /// </summary>
        public Shield shieldb;
        /// <summary>
        /// Created for every type except BasicE, ShieldE and unrecognised input; updateETurret uses
        /// it without a null check, so only armed types call it.
        /// </summary>
        public Turret turret;
        public Explosion boom;
        public bool shieldlock;
        public int team;
        /// <summary>
        /// Which player unit the turret aims at: 1 for player1b, 2 for player2b; updateETurret
        /// switches it when the chosen player is not alive.
        /// </summary>
        public int target;

        /// <summary>
        /// Position accepted at the end of the last alive Update; the collision handlers restore it
        /// to undo a move into a block.
        /// </summary>
        public Vector3 oldposition = Vector3.Zero;

        /// <summary>
        /// Last random heading choice from a collision, where 1 to 4 map to forward, left, right
        /// and backward.
        /// </summary>
        public int direction;
        /// <summary>
        /// Unit vector from the targeted player's turret toward this enemy's turret; it also drives
        /// the shield's facing and placement.
        /// </summary>
        public Vector3 Edirection;

        /// <summary>
        /// Overwritten by the constructor with the enemy ID, then passed to the turret, the shield
        /// and every fire call.
        /// </summary>
        public int delegateNum = 2001;

        /// <summary>
        /// Functional collision detection spheres
        /// Using these due to odd rotational aspect
        /// </summary>
        private BoundingSphere McolSphere;
        /// <summary>
        /// Shield sphere; its radius is set only for ShieldE, MasterE, RocMasE and Boss, and its
        /// centre is parked at X -2000 until Update starts tracking it for those types.
        /// </summary>
        public BoundingSphere ScolSphere;
        /// <summary>
        /// Unnecessary, remains for compatibility of other classes
        /// </summary>
        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 0.0f);

        /// <summary>
        /// Stays at its default, BasicE, when the constructor receives an input outside 1 to 10.
        /// </summary>
        public EnemyType Etype;

        /// <summary>
        /// Contructor for Enemy object, initalizes enemy specifics with its own bullets and turrets
        /// </summary>
        /// <param name="game">Game to use</param>
        /// <param name="EnemyID">Unique identifying enemy ID number</param>
        /// <param name="playerteam">Selected AI mode for the Enemy</param>
        /// <param name="ETypeInput">Enemy Type for the Enemy</param>
        public Enemy_Basic(Game game, int EnemyID, int playerteam, int ETypeInput)
            : base(game)
        {
            delegateNum = EnemyID;
            int c = ETypeInput;

            //for AI
            switch (c)
            {
                case 1:
                    Etype = EnemyType.BasicE;
                    // BasicE gets no turret or shield, so Update runs no AI for it and it only
                    // moves and bounces.
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\Enemy_Basic");
                    health = 30;
                    break;
                case 2:
                    Etype = EnemyType.ShockE;
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\Enemy_Shoc");
                    // ShockE's turret is added to the game's components and scaled down; Draw
                    // never draws it, but it is still aimed and passed to FireShock.
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.standardET;
                    turret.scale = 0.1f;
                    health = 35;
                    break;
                case 3:
                    Etype = EnemyType.ShieldE;
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\Enemy_Shield");
                    // ShieldE has no Shield component; its only extra is this 45-unit sphere,
                    // which Update keeps centred on the enemy.
                    ScolSphere.Radius = 45.0f;
                    health = 35;
                    break;
                case 4:
                    Etype = EnemyType.TurretE;
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\E_Tur_Base");
                    game.Components.Add(shieldb = new Shield(game, delegateNum));
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.standardET;
                    health = 40;
                    break;
                case 5:
                    Etype = EnemyType.DangerE;
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\E_Dan_Base");
                    game.Components.Add(shieldb = new Shield(game, delegateNum));
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.DangerET;
                    health = 45;
                    break;
                case 6:
                    Etype =  EnemyType.MasterE;
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\E_Mas_Base");
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.MasterET;
                    ScolSphere.Radius = 65.0f;
                    health = 50;
                    break;
                case 7:
                    Etype = EnemyType.RocketE;
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\E_Roc_Base");
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.RocketET;
                    health = 40;
                    break;
                case 8:
                    Etype = EnemyType.RocShldE;
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\E_Roc_Base");
                    game.Components.Add(shieldb = new Shield(game, delegateNum));
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.RocketET;
                    health = 40;
                    break;
                case 9:
                    Etype = EnemyType.RocMasE;
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\E_Mas_Base");
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.RocMasET;
                    ScolSphere.Radius = 65.0f;
                    health = 40;
                    break;
                case 10:
                    Etype = EnemyType.Boss;
                    this.model = ((Game1)Game).Content.Load<Model>(@"Models\E_Boss_Base");
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    game.Components.Add(shieldb = new Shield(game, delegateNum));
                    turret.model = turret.BossET;
                    ScolSphere.Radius = 65.0f;
                    health = 150;
                    break;
                // Inputs outside 1 to 10 load no model and create no turret or shield.
                default:
                    health = 50;
                    break;
            }
            
            //for both
            team = playerteam;
            // The cast truncates after adding 0.5, so an integer draw passes through unchanged,
            // e.g. 2 becomes 2.5f and then 2; updateETurret only handles targets 1 and 2.
            target = (int)(((Game1)Game).r.Next(1, 3) + 0.5f);

            //generic
            alive = false;
            // The enemy starts inactive at this spawn point; Update and Draw skip its movement, AI
            // and model until alive is set true.
            position = new Vector3(200, 0, -150);
            McolSphere.Center = position;
            // Movement sphere used for every block and wall test; Update keeps it 20 units above
            // position.
            McolSphere.Radius = 18;
            scale = 0.9f;
            // Normalizing Left * 2 gives (-1, 0, 0), so the enemy first drifts one unit per update
            // toward negative X.
            velocity = Vector3.Normalize(Vector3.Left * 2);

            //not OP
            colSphere = setupCollision(colSphere);
            // Parks the shield sphere away from the play area for the types whose Update never
            // moves it.
            ScolSphere.Center.X = -2000;

            scale = 0.9f;
            // A final scale of 0.9 divided by ten gives 0.09, which becomes both the starting
            // scale and the growth step; nine steps in Update bring it to 0.09 + 9 × 0.09 = 0.9.
            scale /= 10;
            scalefactor = scale;
            // Created for every enemy; Update advances it and Draw renders its particles whenever
            // it is alive, even once the enemy is not.
            boom = new Explosion((Game1)Game, 8);
        }

        /// <summary>
        /// Standard Initialize data
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Update method for Enemy, contains AI code for enemy type
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            Ohealth = health;
            // This runs before the alive check, so an explosion keeps animating after the enemy
            // stops being alive.
            if (boom.alive == true)
            {
                boom.particleUpdate();
            }

            if (alive)
            {
                if (ScaleCount < 10)
                {
                    scale += scalefactor;
                    ScaleCount++;
                }

                if (hitCounter > 0)
                {
                    hitCounter--;
                }

                // The move comes first; the collision handlers below may undo it by restoring
                // oldposition.
                position += velocity;
                // Spins the hull a fixed step each update; the turret and shield take their own
                // facings from Edirection.
                rotation.Y += 0.1f;

                colSphere.Center.X = position.X;
                colSphere.Center.Y = position.Y + 20;
                colSphere.Center.Z = position.Z;

                McolSphere.Center.X = position.X;
                McolSphere.Center.Y = position.Y + 20;
                McolSphere.Center.Z = position.Z;

                // Only these four types have a nonzero shield-sphere radius, so only they move it
                // onto the enemy.
                if (Etype == EnemyType.ShieldE || Etype == EnemyType.MasterE || Etype == EnemyType.RocMasE || Etype == EnemyType.Boss)
                {
                    ScolSphere.Center.X = position.X;
                    ScolSphere.Center.Y = position.Y + 20;
                    ScolSphere.Center.Z = position.Z;
                }

                // BasicE and ShieldE fall to default and run no AI; the shield update must follow
                // the turret update because it reads the Edirection and turret position computed
                // there.
                switch (Etype)
                {
                    case EnemyType.ShockE:
                        updateETurret();
                        break;
                    case EnemyType.TurretE:
                        updateETurret();
                        updateEShield();
                        break;
                    case EnemyType.DangerE:
                        updateETurret();
                        updateEShield();
                        break;
                    case EnemyType.MasterE:
                        updateETurret();
                        break;
                    case EnemyType.RocketE:
                        updateETurret();
                        break;
                    case EnemyType.RocShldE:
                        updateETurret();
                        updateEShield();
                        break;
                    case EnemyType.RocMasE:
                        updateETurret();
                        break;
                    case EnemyType.Boss:
                        updateETurret();
                        updateEShield();
                        break;
                    default:
                        break;

                }

                // Once health drops below zero, the shield is pushed far off along X; this method
                // does not clear alive.
                if (health < 0)
                {
                    if (shieldb != null)
                    {
                        shieldb.position.X = 9000;
                    }
                    // While health is below zero, aliveDelay wraps back to 0 after passing 3, so
                    // it cycles through small values instead of growing.
                    if (aliveDelay > 3)
                    {
                        aliveDelay = 0;
                    }
                }
                // Each handler tests the sphere at the new position; a hit restores oldposition
                // and picks a new heading, and later handlers in the same update can pick again.
                foreach (Block_Basic p in ((Game1)Game).Bdef)
                {
                    wallcollide(p);
                }

                foreach (Block_Constraint p in ((Game1)Game).Constraints)
                {
                    Cnstrntcollide(p);
                }

                wallcollide(((Game1)Game).TopWall);
                wallcollide(((Game1)Game).BottomWall);
                wallcollide(((Game1)Game).LeftWall);
                wallcollide(((Game1)Game).RightWall);

                // Saved only after all collision handlers, so it records the position that
                // survived this update's checks.
                oldposition = position;

                aliveDelay++;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Portion of update for setting facings for enemy, needed for local code only. 
        /// Also the AI for firing decisions is within.
        /// </summary>
        private void updateETurret()
        {
            //for turret
            turret.position.X = position.X;
            // Only X and Z follow the hull; the turret keeps its own Y.
            turret.position.Z = position.Z;

            // If the targeted player is not alive, the target flips, and the second block can then
            // aim at the other player in the same call; with both players down, target ends at 1
            // and Edirection keeps its last value.
            if (target == 1)
            {
                if (((Game1)Game).player1b.alive == true)
                {
                    // Subtracting the player's turret position from ours gives a vector that
                    // points away from the player and toward this enemy.
                    Edirection = turret.position - ((Game1)Game).player1b.turret.position;
                }
                else
                {
                    target = 2;
                }
            }

            if (target == 2)
            {
                if (((Game1)Game).player2b.alive == true)
                {
                    Edirection = turret.position - ((Game1)Game).player2b.turret.position;
                }
                else
                {
                    target = 1;
                }
            }

           
            Edirection = Vector3.Normalize(Edirection);
            // Atan2(X, Z) turns the direction into a yaw angle about Y; updateEShield uses the
            // same formula, so turret and shield face the same way.
            turret.rotation.Y = (float)Math.Atan2((float)Edirection.X, (float)Edirection.Z);

            // Firing is skipped while neither player is alive; otherwise each type compares the
            // shared counter with a base plus a fresh random amount.
            if ((((Game1)Game).player1b.alive == true) || ((Game1)Game).player2b.alive == true)
            {

                //Standard shot
                if ((Etype == EnemyType.TurretE))
                {
                    // The random part is redrawn on every call, so once counter passes the base
                    // each update has a growing chance to fire; e.g. at counter 300 a shot comes
                    // when the draw is below 172. Firing resets counter to 1.
                    if (counter > 128 + ((Game1)Game).r.Next(0, 512))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        ((Game1)Game).firing.FireBullet(turret, delegateNum);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }

                //Shock cannon
                if ((Etype == EnemyType.ShockE))
                {
                    // The shock cannon waits longer, with a base of 256 instead of 128.
                    if (counter > 256 + ((Game1)Game).r.Next(0, 360))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Fire_Shock_01");
                        ((Game1)Game).firing.FireShock(turret, delegateNum);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }

                //Shotgun Shot
                if ((Etype == EnemyType.DangerE))
                {
                    // Same timing as TurretE, but fires the three-way shot.
                    if (counter > 128 + ((Game1)Game).r.Next(0, 512))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        ((Game1)Game).firing.FireTrishot(turret, delegateNum);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }

                //4x standard
                if ((Etype == EnemyType.MasterE))
                {
                    // Four shots 90 degrees apart; the four quarter turns add up to a full turn,
                    // so the turret ends facing where it started, and the next update re-aims it
                    // anyway.
                    if (counter > 128 + ((Game1)Game).r.Next(256))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");

                        ((Game1)Game).firing.FireBullet(turret, delegateNum);
                        turret.rotation.Y += (float)(Math.PI / 2);
                        ((Game1)Game).firing.FireBullet(turret, delegateNum);
                        turret.rotation.Y += (float)(Math.PI / 2);
                        ((Game1)Game).firing.FireBullet(turret, delegateNum);
                        turret.rotation.Y += (float)(Math.PI / 2);
                        ((Game1)Game).firing.FireBullet(turret, delegateNum);
                        turret.rotation.Y += (float)(Math.PI / 2);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }

                //Rocket Shot
                if ((Etype == EnemyType.RocketE) || (Etype == EnemyType.RocShldE))
                {
                    // Both rocket types share one timer block; RocShldE also gets a shield from
                    // updateEShield.
                    if (counter > 128 + ((Game1)Game).r.Next(0, 256))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        ((Game1)Game).firing.FireExplosive(turret, delegateNum);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }

                //4x rocket
                if ((Etype == EnemyType.RocMasE))
                {
                    // Same four-way pattern as MasterE, but with explosive shots and its own sound
                    // cue.
                    if (counter > 128 + ((Game1)Game).r.Next(256))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Pfire_Rocket");
                        ((Game1)Game).firing.FireExplosive(turret, delegateNum);
                        turret.rotation.Y += (float)(Math.PI / 2);
                        ((Game1)Game).firing.FireExplosive(turret, delegateNum);
                        turret.rotation.Y += (float)(Math.PI / 2);
                        ((Game1)Game).firing.FireExplosive(turret, delegateNum);
                        turret.rotation.Y += (float)(Math.PI / 2);
                        ((Game1)Game).firing.FireExplosive(turret, delegateNum);
                        turret.rotation.Y += (float)(Math.PI / 2);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }

                //Boss shot
                if ((Etype == EnemyType.Boss))
                {
                    // Boss has the shortest base, 50, and fires a shotgun shot and an explosive
                    // shot together.
                    if (counter > 50 + ((Game1)Game).r.Next(0, 150))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        ((Game1)Game).audioComponent.PlayCue("Pfire_Rocket");
                        ((Game1)Game).firing.FireShotgun(turret, delegateNum);
                        ((Game1)Game).firing.FireExplosive(turret, delegateNum);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }
            }
        }

        /// <summary>
        /// Section of update for enemy facing and shield stuff, separated due to using variables otherwise unaccessible.
        /// </summary>
        private void updateEShield()
        {
            // Scale is reset on each call, so the sphere radius below is always 0.96 × 75 + 0.01 =
            // 72.01.
            shieldb.scale = 0.96f;
            shieldb.ShieldWallb.Normal = Edirection;
            // D = -dot(normal, position) puts the plane through the shield's position; that is the
            // position from the previous call, because the shield is moved at the end of this
            // method.
            shieldb.ShieldWallb.D = -(Vector3.Dot(shieldb.ShieldWallb.Normal, shieldb.position));
            // The sphere is centred on the turret rather than on the shield body.
            shieldb.ShieldSphereb.Center = turret.position;
            shieldb.ShieldSphereb.Radius = (shieldb.scale * 75) + 0.01f;

            shieldb.rotation.Y = (float)Math.Atan2((float)Edirection.X, (float)Edirection.Z);
            // Placing the shield 50 units along -Edirection puts it between this enemy and the
            // targeted player, since Edirection points away from that player.
            shieldb.position.X = position.X - (Edirection.X) * 50;
            shieldb.position.Z = position.Z - (Edirection.Z) * 50;
        }

        /// <summary>
        /// Checks for wall collisions, changes course and returns to safety if a collision occurs
        /// </summary>
        /// <param name="block">Block to check against</param>
        public void wallcollide(Block_Basic block)
        {
            // Null blocks are skipped; Cnstrntcollide has no such check and expects non-null
            // blocks.
            if (block != null)
            {
                if (McolSphere.Intersects(block.ColBox) == true)
                {
                    // Stepping back to oldposition undoes this update's move; the sphere itself is
                    // not re-centred until the next Update.
                    position = oldposition;

                    // Same truncating pattern as target: an integer draw n stays n; only 1 to 4
                    // change velocity, and any other value keeps the current one.
                    direction = (int)(((Game1)Game).r.Next(1, 5) + 0.5f);

                    if (direction == 1)
                    {
                        // Normalizing keeps the speed at one unit per update whichever axis is
                        // chosen.
                        velocity = Vector3.Normalize(Vector3.Forward * 2);
                    }
                    else if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Left * 2);
                    }
                    else if (direction == 3)
                    {
                        velocity = Vector3.Normalize(Vector3.Right * 2);
                    }
                    else if (direction == 4)
                    {
                        velocity = Vector3.Normalize(Vector3.Backward * 2);
                    }
                }
            }
        }

        /// <summary>
        /// Checks for wall collisions and changes course if a collision occurs
        /// </summary>
        /// <param name="block">Block to check against</param>
        public void Cnstrntcollide(Block_Constraint block)
        {
            // Same step-back and random new heading as wallcollide.
            if (McolSphere.Intersects(block.ColBox) == true)
            {
                position = oldposition;

                direction = (int)(((Game1)Game).r.Next(1, 5) + 0.5f);

                if (direction == 1)
                {
                    velocity = Vector3.Normalize(Vector3.Forward * 2);
                }
                else if (direction == 2)
                {
                    velocity = Vector3.Normalize(Vector3.Left * 2);
                }
                else if (direction == 3)
                {
                    velocity = Vector3.Normalize(Vector3.Right * 2);
                }
                else if (direction == 4)
                {
                    velocity = Vector3.Normalize(Vector3.Backward * 2);
                }
            }
        }

        /// <summary>
        /// Standard Draw method for Enemy, draws everything needed and the explosion when dying objects exploded
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            if (alive == true)
            {
                // A positive hitCounter switches the enemy, turret and shield to the Add draw
                // helpers until it counts down to zero.
                if (hitCounter > 0)
                {
                    ((Game1)Game).DrawGameComponentAdd(this);
                    // ShockE's turret is not drawn in either branch.
                    if ((turret != null) && (Etype != EnemyType.ShockE))
                    {
                        ((Game1)Game).DrawGameComponentAdd(turret);
                    }

                    if (shieldb != null)
                    {
                        // The shield's draw order is set to 6 on every draw.
                        shieldb.DrawOrder = 6;
                        ((Game1)Game).DrawGameComponentAdd(shieldb);
                    }
                }
                else
                {
                    

                    if (this != null)
                    {
                        // The ShieldE hull uses the A helper; every other hull uses the plain one.
                        if (Etype == EnemyType.ShieldE)
                        {
                            ((Game1)Game).DrawGameComponentA(this);
                        }
                        else
                        {
                            ((Game1)Game).DrawGameComponent(this);
                        }    
                    }

                    if (turret != null)
                    {
                        // The three types with 65-unit shield spheres draw their turrets with the
                        // A helper.
                        if (Etype == EnemyType.MasterE || Etype == EnemyType.RocMasE || Etype == EnemyType.Boss)
                        {
                            ((Game1)Game).DrawGameComponentA(turret);
                        }
                        else
                        {
                            if ((turret != null) && (Etype != EnemyType.ShockE))
                            {
                                ((Game1)Game).DrawGameComponent(turret);
                            }
                        }
                    }
                    
                    
                    // Outside the hit flash, the shield is always drawn with the AB helper.
                    if (shieldb != null)
                    {
                        shieldb.DrawOrder = 6;
                        ((Game1)Game).DrawGameComponentAB(shieldb);
                    }
                }
            }

            // Depth testing is turned off while the particles are drawn and turned back on
            // afterwards, so later draws get the usual depth behaviour.
            if (boom.alive == true)
            {
                ((Game1)Game).graphics.GraphicsDevice.RenderState.DepthBufferEnable = false;
                for (int i = 0; i < boom.NumParticles; i++)
                {
                    if (boom.particle[i].alive == true)
                    {
                        // boom.position is set to each live particle's position in turn, so
                        // DrawExplosion gets that particle's spot through the explosion object.
                        boom.position = boom.particle[i].position;
                        ((Game1)Game).DrawExplosion(ref boom.particle[i], boom);
                    }
                }
                ((Game1)Game).graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
            }

            base.Draw(gameTime);
        }
    }
}
