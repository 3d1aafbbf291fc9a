/*
 * Gamepad-controlled base for player 0 (red, pad one) or player 9 (blue, pad two). The constructor
 * creates and registers the base's shield, turret and health-bar components. Each Update reads the
 * pad, moves the base while moving is set and keeps the turret and collision sphere on it. It aims
 * the turret with the right stick and places, sizes and orients the shield, its plane and its
 * sphere from the left stick unless the shield is locked. Right-trigger presses fire through
 * Game1.firing, A cycles weapons and left-trigger presses toggle the lock, and pickups arrive
 * through PickUpRecieve.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace First3d_test
{
    public class Player : gameComponent
    {
        /// <summary>
        /// The A button steps through these in declaration order, wrapping from WallCannon back to
        /// Basic.
        /// </summary>
        public enum Weapon { Basic, TriParrallel, TriShot, FatCannon, Explosive, WallCannon };
        public Shield shieldb;
        public Turret turret;
        public HUDHealth HealthBar;
        public bool moving = false;
        /// <summary>
        /// While true, the shield keeps its last offset, size and rotation and only follows the
        /// base.
        /// </summary>
        public bool shieldlock = false;
        public bool colLock = false;

        public int health = 100;

        public int team; public int playerdata;
        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 0);
        /// <summary>
        /// Current and previous pad state; comparing the two turns held buttons and triggers into
        /// single presses.
        /// </summary>
        GamePadState gamePadState2;
        GamePadState OldgamePadState2;

        int RTrig;
        int ORTrig;
        int LTrig;
        int OLTrig;

        public int CPlayerNode;
        public int NPlayerNode;

        /// <summary>
        /// Left-stick offset saved on each unlocked update and reused while the shield is locked.
        /// </summary>
        float shieldOffsetX, shieldOffsetZ;

        /// <summary>
        /// Starts as Basic, the enum's zero value.
        /// </summary>
        Weapon weapon;

        public Player(Game game, int playerID, int playerteam)
            : base(game)
        {
            playerdata = playerID;
            team = playerteam;
            alive = true;
            position = new Vector3(0, 0, 0);
            scale = 0.75f;
            // Only ids 0 and 9 get a model here and a gamepad in Update.
            if (playerdata == 0)
            {
                model = Game.Content.Load<Model>(@"Models\Base_Red");
            }
            if (playerdata == 9)
            {
                model = Game.Content.Load<Model>(@"Models\Base_Blue");
            }


            colSphere = setupCollision(colSphere);
            // Each child is added to both Game.Components and Game1.ComponentList; the shield
            // starts 20 units above the base, and the turret takes that same position.
            game.Components.Add(shieldb = new Shield(game, playerdata));
            ((Game1)Game).ComponentList.Add(shieldb);
            game.Components.Add(turret = new Turret(game, playerdata));
            ((Game1)Game).ComponentList.Add(turret);
            game.Components.Add(HealthBar = new HUDHealth(game, playerdata));
            ((Game1)Game).ComponentList.Add(HealthBar);
            shieldb.position = new Vector3(position.X + 0, position.Y + 20, position.Z + 0);
            turret.position =  shieldb.position;
            scale = 0.75f;
            // Draw order: turret 1, shield 6, base 7.
            this.DrawOrder = 7;
            turret.DrawOrder = 1;
            shieldb.DrawOrder = 6;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Any other id keeps the default pad state, which reports sticks and triggers at zero
            // and buttons released.
            switch (playerdata)
            {
                case 0:
                    gamePadState2 = GamePad.GetState(PlayerIndex.One);
                    break;
                case 9:
                    gamePadState2 = GamePad.GetState(PlayerIndex.Two);
                    break;
            }
            if (moving == true)
            {
                // Velocity is applied only while moving is true.
                position += velocity;
            }
            // The turret follows only X and Z and keeps its own Y; the collision sphere sits 20
            // units above the base.
            turret.position.X = position.X;
            turret.position.Z = position.Z;
            colSphere.Center.X = position.X; 
            colSphere.Center.Y = position.Y + 20;
            colSphere.Center.Z = position.Z;
            // A squared length above 0.09 means the stick is pushed more than 0.3; a smaller push
            // keeps the last aim. Atan2(-x, y) gives 0 for the stick pushed up and -π/2 for the
            // stick pushed right.
            if ((gamePadState2.ThumbSticks.Right.X * gamePadState2.ThumbSticks.Right.X) + (gamePadState2.ThumbSticks.Right.Y * gamePadState2.ThumbSticks.Right.Y) > 0.09)
            {
                turret.rotation.Y = (float)Math.Atan2((gamePadState2.ThumbSticks.Right.X * -1), (gamePadState2.ThumbSticks.Right.Y));

               
            }
            if (shieldlock == false)
            {
                // 0.010000000000000002 is 0.1 squared, so the dead zone is a push of 0.1. A push
                // of 0.5 gives scale 0.4 and a push of 1.0 gives 0.8; the 0.96 cap applies only
                // above 1.2. Inside the dead zone the shield shrinks to 0.01.
                if ((gamePadState2.ThumbSticks.Left.X * gamePadState2.ThumbSticks.Left.X) + (gamePadState2.ThumbSticks.Left.Y * gamePadState2.ThumbSticks.Left.Y) > 0.010000000000000002)
                {
                    shieldb.scale = (float)Math.Sqrt(gamePadState2.ThumbSticks.Left.X * gamePadState2.ThumbSticks.Left.X + gamePadState2.ThumbSticks.Left.Y * gamePadState2.ThumbSticks.Left.Y);
                    shieldb.scale *= 0.8f;
                    if (shieldb.scale > 0.96f)
                    {
                        shieldb.scale = 0.96f;
                    }
                }
                else
                {
                    shieldb.scale = 0.01f;
                }
                // The plane's normal points from the turret to the shield, and D places the shield
                // position on the plane; both use the shield position from before this update's
                // move below.
                shieldb.ShieldWallb.Normal = shieldb.position - turret.position;
                shieldb.ShieldWallb.D = -Vector3.Dot(shieldb.ShieldWallb.Normal, shieldb.position);
                shieldb.ShieldSphereb.Center = turret.position;
                // The radius grows with the shield: scale 0.4 gives 30.01, and the smallest scale
                // of 0.01 gives 0.76.
                shieldb.ShieldSphereb.Radius = shieldb.scale * 75+0.01f;
                shieldb.rotation.Y = (float)Math.Atan2((gamePadState2.ThumbSticks.Left.X * -1), (gamePadState2.ThumbSticks.Left.Y));
                // Stick Y is subtracted, so pushing up moves the shield toward -Z; the shield sits
                // up to 50 units out on each axis.
                shieldb.position.X = position.X + gamePadState2.ThumbSticks.Left.X * 50;
                shieldb.position.Z = position.Z - gamePadState2.ThumbSticks.Left.Y * 50;
                shieldOffsetX = gamePadState2.ThumbSticks.Left.X * 50;
                shieldOffsetZ = gamePadState2.ThumbSticks.Left.Y * 50;
            }
            else
            {
                // Locked: the saved offsets carry the shield along with the base, while the plane
                // and sphere are recomputed around the turret.
                shieldb.position.X = position.X + shieldOffsetX;
                shieldb.position.Z = position.Z - shieldOffsetZ;
                shieldb.ShieldWallb.Normal = shieldb.position - turret.position;
                shieldb.ShieldWallb.D = -Vector3.Dot(shieldb.ShieldWallb.Normal, shieldb.position);
                shieldb.ShieldSphereb.Center = turret.position;
                shieldb.ShieldSphereb.Radius = shieldb.scale * 75 + 0.01f;
            }
            // Triggers are rounded to 0 or 1 at the 0.5 mark, and firing happens only on the
            // update the trigger crosses it, so holding the trigger fires once.
            RTrig = (int)(gamePadState2.Triggers.Right + 0.5);
            ORTrig = (int)(OldgamePadState2.Triggers.Right + 0.5);
            if ((RTrig == 1) && (ORTrig == 0))
            {
                switch (weapon)
                {
                    case Weapon.Basic:
                        ((Game1)Game).firing.FireBullet(turret, playerdata);
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        break;
                    case Weapon.TriParrallel:
                        ((Game1)Game).firing.FireTriParrellel(turret, playerdata);
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        break;
                    case Weapon.TriShot:
                        ((Game1)Game).firing.FireTrishot(turret, playerdata);
                        ((Game1)Game).audioComponent.PlayCue("Pfire_01");
                        break;
                    case Weapon.FatCannon:
                        ((Game1)Game).firing.FireFatCannon(turret, playerdata);
                        ((Game1)Game).audioComponent.PlayCue("Pfire_02");
                        break;
                    case Weapon.Explosive:
                        ((Game1)Game).firing.FireExplosive(turret, playerdata);
                        ((Game1)Game).audioComponent.PlayCue("Pfire_Rocket");
                        break;
                    case Weapon.WallCannon:
                        ((Game1)Game).firing.FireWallCannon(turret, playerdata);
                        ((Game1)Game).audioComponent.PlayCue("fire_Wall");
                        break;
                }
            }
            // Only a press edge cycles the weapon; each team swaps in its own turret models, with
            // the ones ending in B used for player 9.
            if (gamePadState2.Buttons.A == ButtonState.Pressed)
            {
                if (OldgamePadState2.Buttons.A == ButtonState.Released)
                {

                    if (playerdata == 0)
                    {
                        switch (weapon)
                        {
                            case Weapon.Basic:
                                weapon = Weapon.TriParrallel;
                                turret.model = turret.triParrallel;
                                break;
                            case Weapon.TriParrallel:
                                weapon = Weapon.TriShot;
                                turret.model = turret.triShot;
                                break;
                            case Weapon.TriShot:
                                weapon = Weapon.FatCannon;
                                turret.model = turret.fatCannon;
                                break;
                            case Weapon.FatCannon:
                                weapon = Weapon.Explosive;
                                turret.model = turret.explosive;
                                break;
                            case Weapon.Explosive:
                                weapon = Weapon.WallCannon;
                                turret.model = turret.wallCannon;
                                break;
                            case Weapon.WallCannon:
                                weapon = Weapon.Basic;
                                turret.model = turret.standard;
                                break;
                        }
                    }
                    if (playerdata == 9)
                    {
                        switch (weapon)
                        {
                            case Weapon.Basic:
                                weapon = Weapon.TriParrallel;
                                turret.model = turret.triParrallelB;
                                break;
                            case Weapon.TriParrallel:
                                weapon = Weapon.TriShot;
                                turret.model = turret.triShotB;
                                break;
                            case Weapon.TriShot:
                                weapon = Weapon.FatCannon;
                                turret.model = turret.fatCannonB;
                                break;
                            case Weapon.FatCannon:
                                weapon = Weapon.Explosive;
                                turret.model = turret.explosiveB;
                                break;
                            case Weapon.Explosive:
                                weapon = Weapon.WallCannon;
                                turret.model = turret.wallCannonB;
                                break;
                            case Weapon.WallCannon:
                                weapon = Weapon.Basic;
                                turret.model = turret.standardB;
                                break;
                        }

                    }

                }
            }

            LTrig = (int)(gamePadState2.Triggers.Left + 0.5);
            OLTrig = (int)(OldgamePadState2.Triggers.Left + 0.5);
            // A left-trigger press locks the shield only if the left stick is outside the dead
            // zone; a press while the shield is locked always unlocks it.
            if ((LTrig == 1) && (OLTrig == 0))
            {
                if (shieldlock == false)
                {
                    if ((gamePadState2.ThumbSticks.Left.X * gamePadState2.ThumbSticks.Left.X) + (gamePadState2.ThumbSticks.Left.Y * gamePadState2.ThumbSticks.Left.Y) > 0.010000000000000002)
                    {
                        shieldlock = true;
                    }
                    else
                    {
                        shieldlock = false;
                    }
                }
                else
                {
                    shieldlock = false;
                }
            }


            ((Game1)Game).UpdatePlayerPos(this, gamePadState2, OldgamePadState2);
            // The old state is stored only after every edge check and after the UpdatePlayerPos
            // call, so all of them compare this update against the previous one.
            OldgamePadState2 = gamePadState2;
            base.Update(gameTime);
        }

        /// <summary>
        /// Ids 1 to 6 select the matching weapon and turret model, and 9 heals 30 up to a cap of
        /// 100 (85 becomes 100). Any other id, including 7 and 8, changes nothing, and only players
        /// 0 and 9 respond.
        /// </summary>
        public void PickUpRecieve(int PUID)
        {
            if (playerdata == 0)
            {
                switch (PUID)
                {
                    case 1:
                        weapon = Weapon.Basic;
                        turret.model = turret.standard;
                        break;
                    case 2:
                        weapon = Weapon.TriParrallel;
                        turret.model = turret.triParrallel;
                        break;
                    case 3:
                        weapon = Weapon.TriShot;
                        turret.model = turret.triShot;
                        break;
                    case 4:
                        weapon = Weapon.FatCannon;
                        turret.model = turret.fatCannon;
                        break;
                    case 5:
                        weapon = Weapon.Explosive;
                        turret.model = turret.explosive;
                        break;
                    case 6:
                        weapon = Weapon.WallCannon;
                        turret.model = turret.wallCannon;
                        break;
                    case 9:
                        health += 30;
                        if (health > 100)
                        {
                            health = 100;
                        }
                        break;
                }
            }

            if (playerdata == 9)
            {
                switch (PUID)
                {
                    case 7:
                        break;
                    case 8:
                        break;
                    case 1:
                        weapon = Weapon.Basic;
                        turret.model = turret.standardB;
                        break;
                    case 2:
                        weapon = Weapon.TriParrallel;
                        turret.model = turret.triParrallelB;
                        break;
                    case 3:
                        weapon = Weapon.TriShot;
                        turret.model = turret.triShotB;
                        break;
                    case 4:
                        weapon = Weapon.FatCannon;
                        turret.model = turret.fatCannonB;
                        break;
                    case 5:
                        weapon = Weapon.Explosive;
                        turret.model = turret.explosiveB;
                        break;
                    case 6:
                        weapon = Weapon.WallCannon;
                        turret.model = turret.wallCannonB;
                        break;
                    case 9:
                        health += 30;
                        if (health > 100)
                        {
                            health = 100;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The base, turret and shield are all drawn here through Game1.DrawGameComponent, and only
        /// while alive.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if(alive == true)
            {
                ((Game1)Game).DrawGameComponent(this);
                ((Game1)Game).DrawGameComponent(turret);
                ((Game1)Game).DrawGameComponent(shieldb);
                base.Draw(gameTime);
            }
        }
    }
}
