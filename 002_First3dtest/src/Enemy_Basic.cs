/*
 * Creates and runs one enemy on the playfield. The constructor maps a type code from 1 to 6 to a
 * model, an optional turret and shield, and a shield sphere radius, then sets the start state with
 * alive false. While the enemy is alive, Update grows it to full size, moves it along velocity,
 * keeps its collision spheres centred on it, aims and fires its turret, steers its shield, and
 * undoes moves that hit blocks or walls by picking a new random axis direction. Draw renders the
 * body, the turret, the shield and any live explosion particles. All of this reads shared Game1
 * state: the random generator, both players, the block lists, the walls, and the firing and audio
 * components.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace First3d_test
{
    public class Enemy_Basic : gameComponent
    {
        public enum EnemyType
        {
            BasicE,
            ShockE,
            ShieldE,
            TurretE,
            DangerE,
            MasterE,
        };

        /// <summary>
        /// The constructor overwrites this with 50. Update reacts only once health drops below
        /// zero, so a value of exactly 0 does not trigger it.
        /// </summary>
        public int health = 100;
        public int Ohealth = 100;
        public Shield shieldb;
        public Turret turret;
        public Explosion boom;
        /// <summary>
        /// Counts updates spent alive. Update resets it to 0 when health is negative and it has
        /// passed 3.
        /// </summary>
        public int aliveDelay;
        /// <summary>
        /// Per-update growth step, equal to one tenth of the full scale.
        /// </summary>
        private float scalefactor;
        /// <summary>
        /// Starts at 1, so growth stops after 9 steps, when ScaleCount reaches 10.
        /// </summary>
        public int ScaleCount = 1;
        /// <summary>
        /// Last position that passed collision checks. A collision moves the enemy back here.
        /// </summary>
        public Vector3 oldposition = Vector3.Zero;
        public bool shieldlock;

        public int team;
        /// <summary>
        /// Selects which player the turret aims at: 1 or 2.
        /// </summary>
        public int target;

        /// <summary>
        /// Random axis choice from 1 to 4, drawn after each collision.
        /// </summary>
        public int direction;
        /// <summary>
        /// Normalized vector pointing from the targeted player's turret to this enemy's turret.
        /// </summary>
        public Vector3 Edirection;

        /// <summary>
        /// Owner id passed to Firing, where it becomes the missile's bulletTeam and flag and picks
        /// the bullet model.
        /// </summary>
        public int delegateNum = 2001;
        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 0);
        /// <summary>
        /// Radius-18 sphere used only for block and wall collision.
        /// </summary>
        private BoundingSphere McolSphere;
        /// <summary>
        /// Shield sphere: radius 45 for ShieldE and 65 for MasterE. Update moves it only for those
        /// two types.
        /// </summary>
        public BoundingSphere ScolSphere;

        public Enemy_Basic.EnemyType Etype;

        public Enemy_Basic(Game game, int EnemyID, int playerteam, int ETypeInput)
            : base(game)
        {
            delegateNum = EnemyID;

            int inputNum = ETypeInput;



            // Codes 1 to 6 map to BasicE through MasterE. Any other value leaves Etype at its
            // default, BasicE, and loads no model here.
            switch (inputNum)
            {
                case 1:
                    Etype = Enemy_Basic.EnemyType.BasicE;
                    model = ((Game1)Game).Content.Load<Model>("Models\\Enemy_Basic");
                    break;

                case 2:
                    Etype = Enemy_Basic.EnemyType.ShockE;
                    model = ((Game1)Game).Content.Load<Model>("Models\\Enemy_Shoc");
                    // The ShockE turret is added as a game component and aimed, but Draw skips it
                    // for this type.
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.standardET;
                    turret.scale = 0.1f;
                    break;

                case 3:
                    Etype = Enemy_Basic.EnemyType.ShieldE;
                    model = ((Game1)Game).Content.Load<Model>("Models\\Enemy_Shield");
                    ScolSphere.Radius = 45;
                    break;

                case 4:
                    Etype = Enemy_Basic.EnemyType.TurretE;
                    model = ((Game1)Game).Content.Load<Model>("Models\\E_Tur_Base");
                    game.Components.Add(shieldb = new Shield(game, delegateNum));
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.standardET;
                    break;

                case 5:
                    Etype = Enemy_Basic.EnemyType.DangerE;
                    model = ((Game1)Game).Content.Load<Model>("Models\\E_Dan_Base");
                    game.Components.Add(shieldb = new Shield(game, delegateNum));
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.DangerET;
                    break;

                case 6:
                    Etype = Enemy_Basic.EnemyType.MasterE;
                    model = ((Game1)Game).Content.Load<Model>("Models\\E_Mas_Base");
                    game.Components.Add(turret = new Turret(game, delegateNum));
                    turret.model = turret.MasterET;
                    ScolSphere.Radius = 65;
                    break;
            }

            team = playerteam;
            // Random.Next(1, 3) gives 1 or 2. Adding 0.5 and truncating keeps it: 1.5 becomes 1
            // and 2.5 becomes 2.
            target = (int)(((Game1)Game).r.Next(1, 3) + 0.5f);
            alive = false;
            position = new Vector3(200f, 0f, -150f);
            McolSphere.Center = position;
            McolSphere.Radius = 18f;
            scale = 0.9f;
            health = 50;
            // Normalizing makes the factor 2 irrelevant: velocity is (-1, 0, 0), one unit per
            // update.
            velocity = Vector3.Normalize(Vector3.Left * 2);
            colSphere = setupCollision(colSphere);
            scale = 0.9f;
            // Start scale is 0.9 / 10 = 0.09. Nine growth steps of 0.09 in Update bring it to 0.9.
            scale /= 10;
            scalefactor = scale;
            boom = new Explosion((Game1)Game);
        }

        public override void Initialize()
        {

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // The explosion keeps animating even after the enemy is no longer alive.
            if (boom.alive == true)
            {
                boom.particleUpdate();
            }

            if (alive == true)
            {
                if (ScaleCount < 10)
                {
                    scale += scalefactor;
                    ScaleCount++;
                }
                position += velocity;
                rotation.Y += 0.1f;

                // Both spheres sit 20 units above the model origin.
                colSphere.Center.X = position.X;
                colSphere.Center.Y = position.Y + 20;
                colSphere.Center.Z = position.Z;

                McolSphere.Center.X = position.X;
                McolSphere.Center.Y = position.Y + 20;
                McolSphere.Center.Z = position.Z;

                if (Etype == Enemy_Basic.EnemyType.ShieldE || Etype == Enemy_Basic.EnemyType.MasterE)
                {
                    ScolSphere.Center.X = position.X;
                    ScolSphere.Center.Y = position.Y + 20;
                    ScolSphere.Center.Z = position.Z;
                }

                switch (Etype)
                {
                    case Enemy_Basic.EnemyType.BasicE:
                        break;

                    case Enemy_Basic.EnemyType.ShockE:
                        updateETurret();
                        break;

                    case Enemy_Basic.EnemyType.ShieldE:
                        break;

                    case Enemy_Basic.EnemyType.TurretE:
                        updateETurret();
                        updateEShield();
                        break;

                    case Enemy_Basic.EnemyType.DangerE:
                        updateETurret();
                        updateEShield();
                        break;

                    case Enemy_Basic.EnemyType.MasterE:
                        updateETurret();
                        break;
                }

                // Once health is below zero, the shield is moved to x = 9000, well away from the
                // play area.
                if (health < 0)
                {
                    if (shieldb != null)
                    {
                        shieldb.position.X = 9000f;
                    }
                    if (aliveDelay > 3)
                    {
                        aliveDelay = 0;
                    }
                }

                // Collisions run after movement. Any hit restores oldposition, and only afterwards
                // is oldposition set from the result.
                foreach (Block_Basic bCltn in ((Game1)Game).Bdef)
                {
                    wallcollide(bCltn);
                }

                foreach (Block_Constraint bCnstrntCltn in ((Game1)Game).Constraints)
                {
                    Cnstrntcollide(bCnstrntCltn);
                }

                wallcollide(((Game1)Game).TopWall);
                wallcollide(((Game1)Game).BottomWall);
                wallcollide(((Game1)Game).LeftWall);
                wallcollide(((Game1)Game).RightWall);
                oldposition = position;

                aliveDelay++;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Keeps the turret on the body's X and Z, aims it at the chosen live player, and fires on
        /// a random timer.
        /// </summary>
        private void updateETurret()
        {
            turret.position.X = position.X;
            turret.position.Z = position.Z;

            // If player 1 is dead, switching to target 2 lets the next block aim at player 2 in
            // this same call. The switch from 2 back to 1 only takes effect on the next call.
            if (target == 1)
            {
                if (((Game1)Game).player1b.alive == true)
                {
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
            // With yaw atan2(X, Z), the XNA yaw rotation turns Vector3.Forward (0, 0, -1) into
            // -Edirection, so the turret faces the player.
            turret.rotation.Y = (float)Math.Atan2((double)Edirection.X, (double)Edirection.Z);


            if (((Game1)Game).player1b.alive == true || ((Game1)Game).player2b.alive == true)
            {
                if (Etype == Enemy_Basic.EnemyType.TurretE)
                {
                    // A fresh threshold between 60 and 1083 is drawn on every call. For example,
                    // at counter 500 a shot fires when the draw is below 440. Firing resets
                    // counter to 1.
                    if (counter > 60 + ((Game1)Game).r.Next(0, 1024))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        ((Game1)Game).firing.FireBullet(turret, this.delegateNum);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }

                if (Etype == Enemy_Basic.EnemyType.ShockE)
                {
                    if (counter > 60 + ((Game1)Game).r.Next(0, 1024))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Fire_Shock_01");
                        ((Game1)Game).firing.FireShock(turret, this.delegateNum);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }

                if (Etype == Enemy_Basic.EnemyType.DangerE)
                {
                    if (counter > 60 + ((Game1)Game).r.Next(0, 1024))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        ((Game1)Game).firing.FireTrishot(turret, this.delegateNum);
                        counter = 1;
                    }
                    else
                    {
                        counter++;
                    }
                }

                if (Etype == Enemy_Basic.EnemyType.MasterE)
                {
                    // MasterE draws its threshold from 60 to 419, so it fires sooner than the
                    // other types.
                    if (counter > 60 + ((Game1)Game).r.Next(0, 360))
                    {
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        ((Game1)Game).firing.FireBullet(turret, this.delegateNum);
                        // Four shots at 90-degree steps cover all four directions. After four
                        // turns the yaw has gone a full 360 degrees, back to its starting angle.
                        turret.rotation.Y += MathHelper.ToRadians(90);
                        ((Game1)Game).firing.FireBullet(turret, this.delegateNum);
                        turret.rotation.Y += MathHelper.ToRadians(90);
                        ((Game1)Game).firing.FireBullet(turret, this.delegateNum);
                        turret.rotation.Y += MathHelper.ToRadians(90);
                        ((Game1)Game).firing.FireBullet(turret, this.delegateNum);
                        turret.rotation.Y += MathHelper.ToRadians(90);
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
        /// Places the shield 50 units from the body toward the player and builds its blocking plane
        /// and sphere.
        /// </summary>
        private void updateEShield()
        {
            shieldb.scale = 0.96f;
            shieldb.ShieldWallb.Normal = Edirection;
            // Plane through the shield position, satisfying Normal·p + D = 0. It uses the shield
            // position from before this call moves it.
            shieldb.ShieldWallb.D = -Vector3.Dot(shieldb.ShieldWallb.Normal, shieldb.position);
            shieldb.ShieldSphereb.Center = turret.position;
            // 0.96 × 75 + 0.01 gives a radius of 72.01.
            shieldb.ShieldSphereb.Radius = (shieldb.scale * 75) + 0.01f;
            shieldb.rotation.Y = (float)(Math.Atan2((double)Edirection.X, (double)Edirection.Z));
            // Edirection points from the player to the enemy, so subtracting it moves the shield
            // toward the player.
            shieldb.position.X = position.X - Edirection.X * 50;
            shieldb.position.Z = position.Z - Edirection.Z * 50;
        }

        public void wallcollide(Block_Basic block)
        {
            // Null walls or blocks are skipped.
            if (block != null)
            {
                if (McolSphere.Intersects(block.ColBox))
                {
                    position = oldposition;
                    // Random.Next(1, 5) gives 1 to 4, which selects Forward, Left, Right or
                    // Backward as a unit velocity.
                    direction = (int)(((Game1)Game).r.Next(1, 5) + 0.5f);
                    if (direction == 1)
                    {
                        velocity = Vector3.Normalize(Vector3.Forward * 2);
                    }

                    if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Left * 2);
                    }

                    if (direction == 3)
                    {
                        velocity = Vector3.Normalize(Vector3.Right * 2);
                    }

                    if (direction == 4)
                    {
                        velocity = Vector3.Normalize(Vector3.Backward * 2);
                    }

                }
            }
        }

        /// <summary>
        /// Same revert-and-redirect response as wallcollide, applied to constraint blocks.
        /// </summary>
        public void Cnstrntcollide(Block_Constraint block)
        {
            if (McolSphere.Intersects(block.ColBox))
            {
                position = oldposition;
                direction = (int)(((Game1)Game).r.Next(1, 5) + 0.5f);
                if (direction == 1)
                {
                    velocity = Vector3.Normalize(Vector3.Forward * 2);
                }

                if (direction == 2)
                {
                    velocity = Vector3.Normalize(Vector3.Left * 2);
                }

                if (direction == 3)
                {
                    velocity = Vector3.Normalize(Vector3.Right * 2);
                }

                if (direction == 4)
                {
                    velocity = Vector3.Normalize(Vector3.Backward * 2);
                }

            }

        }

        public override void Draw(GameTime gameTime)
        {
            if (alive == true)
            {
                DrawOrder = 1;
                ((Game1)Game).DrawGameComponent(this);

                // ShockE turrets are never drawn here.
                if (turret != null && Etype != Enemy_Basic.EnemyType.ShockE)
                {
                    turret.DrawOrder = 1;
                    ((Game1)Game).DrawGameComponent(turret);
                }

                if (shieldb != null)
                {
                    shieldb.DrawOrder = 6;
                    ((Game1)Game).DrawGameComponent(shieldb);
                }
            }
            // Particles are drawn whether or not the enemy is alive. This component's DrawOrder is
            // set to 9 while they draw.
            if (boom.alive == true)
            {
                for (int i = 0; i < boom.NumParticles; i++)
                {
                    if (boom.particle[i].alive == true)
                    {
                        DrawOrder = 9;
                        boom.position = boom.particle[i].position;
                        ((Game1)Game).DrawExplosion(ref boom.particle[i], boom);
                    }
                }
            }

            base.Draw(gameTime);
        }

    }
}
