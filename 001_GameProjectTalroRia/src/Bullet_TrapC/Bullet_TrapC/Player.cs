/*
 * Runs one player's base. It reads that player's gamepad, spins the base, keeps the turret and
 * collision sphere on its position, and turns left-stick input into the shield's offset, size,
 * plane and sphere. Right-stick tilt aims the turret and picks one of three firing rates for the
 * weapon held; PickUpRecieve swaps the weapon along with the turret model. The constructor adds a
 * Shield, Turret and HUDHealth to both game.Components and game1.ComponentList. Each Update ends
 * by passing the current and previous pad states to game1.UpdatePlayerPos, checking pickups,
 * ticking rumble and saving this update's state for the next update's edge tests.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Bullet_Trap
{
    public class Player : gameComponent
    {
        public enum Weapon { Basic, TriParrallel, TriShot, FatCannon, Explosive, WallCannon };

        public Shield shieldb;
        public Turret turret;
        public HUDHealth HealthBar;
        /// <summary>
        /// Ohealth keeps the last positive health seen at an update, so once health reaches zero or
        /// below it still holds the value from before.
        /// </summary>
        public float health = 110, Ohealth = 110;
        public bool moving;
        /// <summary>
        /// firing is 0 when idle, otherwise the rate band 1 to 3 from right-stick tilt; wasFiring
        /// holds the last update's value for edge tests.
        /// </summary>
        public int firing, wasFiring;
        /// <summary>
        /// Updates between shots for the current band.
        /// </summary>
        public int FireRate = 3;

        /// <summary>
        /// While set, the shield keeps its stored offset and size instead of following the left
        /// stick.
        /// </summary>
        public bool shieldlock = false;

        public int playerdata;
        public bool colLock;
        public int team;

        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 0);

        GamePadState gamePadState2, OldgamePadState2;
        /// <summary>
        /// Left trigger rounded to 0 or 1 for this update and the last, used to detect a press.
        /// </summary>
        int LTrig, OLTrig;
        /// <summary>
        /// Left-stick offset of the shield, saved so a locked shield stays in the same place
        /// relative to the moving base.
        /// </summary>
        float shieldOffsetX, shieldOffsetZ;

        public int CPlayerNode;
        public int NPlayerNode;

        /// <summary>
        /// Defaults to Basic, the enum's first member, until a pickup changes it.
        /// </summary>
        Weapon weapon;

        /// <summary>
        /// Updates left before rumble is switched off; see Vibrationtrack.
        /// </summary>
        public int RumbleCount = 0;

        public PlayerIndex Me;

        /// <summary>
        /// Only playerID 0 and 9 load a model (the red and blue bases) and pick a controller index;
        /// any other id leaves both unset. The collision sphere is built while scale is 0.75, and
        /// scale becomes 0.82 only afterwards.
        /// </summary>
        public Player(Game game, int playerID, int playerteam)
            : base(game)
        {
            playerdata = playerID;
            team = playerteam;
            alive = true;

            position = new Vector3(0, 0, 0);
            scale = 0.75f;
            if (playerdata == 0)
            {
                model = game1.Content.Load<Model>(@"Models\Base_Red"); Me = game1.getCurrentPlayerIndex();
            }

            if (playerdata == 9)
            {
                model = game1.Content.Load<Model>(@"Models\Base_Blue"); Me = game1.getCurrentPlayerIndex2();
            }

            colSphere = setupCollision(colSphere);

            game.Components.Add(shieldb = new Shield(game,
                playerdata));

            (game1.ComponentList).Add(shieldb);

            //turret setup
            game.Components.Add(turret = new Turret(game, playerdata));

            (game1.ComponentList).Add(turret);

            game.Components.Add(HealthBar = new HUDHealth(game, playerdata));

            (game1.ComponentList).Add(HealthBar);

            // The shield starts 20 above the base and the turret shares that spot. The draw orders
            // put the turret first, then the shield, then the base, with blocks at 8 after them.
            this.shieldb.position = new Vector3(position.X + 0, position.Y + 20, position.Z + 0);
            turret.position = shieldb.position;
            scale = 0.82f;

            DrawOrder = 7;
            turret.DrawOrder = 1;
            shieldb.DrawOrder = 6;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (Enabled)
            {
                // The controller index is re-read every update so a change in game1's chosen
                // controller takes effect at once.
                if(playerdata == 0)
                {
                    Me = game1.getCurrentPlayerIndex();
                }
                if (playerdata == 9)
                {
                    Me = game1.getCurrentPlayerIndex2();
                }
                switch (playerdata)
                {
                    case 00:
                        gamePadState2 = GamePad.GetState(game1.getCurrentPlayerIndex());
                        break;
                    case 09:

              
                        //Find active player 2, no need to run unless current controller isn't currentl being used
                        //need to happean once
                        if (game1.activePlayer2 == -1)
                        {
                            // While no second controller is chosen, scan every pad except the
                            // first player's. The first one showing a shoulder press, left trigger
                            // past 0.2 or either stick past 0.2 wins, and the break leaves the for
                            // loop. Once activePlayer2 is set this scan no longer runs.
                            for (int n = 0; n < 4; n++)
                            {
                                if (n != game1.activePlayer)
                                {
                                    GamePadState gs;
                                    switch (n)
                                    {
                                        case 0:
                                            gs = GamePad.GetState(PlayerIndex.One);
                                            break;
                                        case 1:
                                            gs = GamePad.GetState(PlayerIndex.Two);
                                            break;
                                        case 2:
                                            gs = GamePad.GetState(PlayerIndex.Three);
                                            break;
                                        default:
                                            gs = GamePad.GetState(PlayerIndex.Four);
                                            break;
                                    }
                                    bool isActive = false;
                                    if (gs.Buttons.RightShoulder == ButtonState.Pressed) isActive = true;
                                    if (gs.Buttons.LeftShoulder == ButtonState.Pressed) isActive = true;
                                    if (gs.Triggers.Left > 0.2f) isActive = true;
                                    if (gs.ThumbSticks.Left.Length() > 0.2f) isActive = true;
                                    if (gs.ThumbSticks.Right.Length() > 0.2f) isActive = true;
                                    if (isActive) // change active player for player 2 on input.
                                    {
                                        game1.activePlayer2 = n;
                                        break;
                                    }
                                }
                            }
                        }

                        gamePadState2 = GamePad.GetState(game1.getCurrentPlayerIndex2());

                        break;
                }
                // Constant spin of 0.04 rad per update, about one full turn every 157 updates.
                rotation.Y += 0.04f;

                if (moving)
                {
                    position += velocity;
                }

                turret.position.X = position.X;
                turret.position.Z = position.Z;
                // The sphere follows the base, raised 20, the same height the shield starts at.
                colSphere.Center.X = position.X;
                colSphere.Center.Y = position.Y + 20f;
                colSphere.Center.Z = position.Z;

                //turret turning code
                if ((gamePadState2.ThumbSticks.Right.X * gamePadState2.ThumbSticks.Right.X) + (gamePadState2.ThumbSticks.Right.Y * gamePadState2.ThumbSticks.Right.Y) > 0.09)
                {
                    // Squared tilt above 0.09 means tilt over 0.3. Atan2(-x, y) gives 0 with the
                    // stick straight up and -π/2 with it fully right.
                    turret.rotation.Y = (float)Math.Atan2((gamePadState2.ThumbSticks.Right.X) * -1, gamePadState2.ThumbSticks.Right.Y);
                }

                //shield turning code
                if (!shieldlock)
                {
                    // Tilt over 0.1 (squared over 0.01) sizes the shield at 0.8 × tilt, capped at
                    // 0.96 from tilt 1.2; for example, tilt 0.5 gives 0.4. A centred stick shrinks
                    // it to 0.01.
                    if ((gamePadState2.ThumbSticks.Left.X * gamePadState2.ThumbSticks.Left.X) + (gamePadState2.ThumbSticks.Left.Y * gamePadState2.ThumbSticks.Left.Y) > 0.1 * 0.1)
                    {
                        shieldb.scale = (float)Math.Sqrt((gamePadState2.ThumbSticks.Left.X * gamePadState2.ThumbSticks.Left.X) + (gamePadState2.ThumbSticks.Left.Y * gamePadState2.ThumbSticks.Left.Y)) * .8f;
                        if (shieldb.scale > 0.96f)
                        {
                            shieldb.scale = 0.96f;
                        }
                    }
                    else
                    {
                        shieldb.scale = 0.01f;
                    }

                    // The plane normal points from the turret to the shield and D makes the plane
                    // pass through the shield. Both use the shield position from the previous
                    // update, since the new offset is applied further down. Sphere radius is 75 ×
                    // scale plus 0.01; scale 0.4 gives 30.01.
                    shieldb.ShieldWallb.Normal = shieldb.position - turret.position;
                    shieldb.ShieldWallb.D = -Vector3.Dot(shieldb.ShieldWallb.Normal, shieldb.position);
                    shieldb.ShieldSphereb.Center = turret.position;
                    shieldb.ShieldSphereb.Radius = (shieldb.scale * 75) + 0.01f;

                    shieldb.rotation.Y = (float)Math.Atan2((gamePadState2.ThumbSticks.Left.X) * -1, gamePadState2.ThumbSticks.Left.Y);

                    // The offset is 50 × stick, with stick up moving the shield toward -Z; the
                    // offsets are kept for the locked case.
                    shieldb.position.X = position.X + ((gamePadState2.ThumbSticks.Left.X ) * 50);
                    shieldb.position.Z = position.Z - ((gamePadState2.ThumbSticks.Left.Y ) * 50);

                    shieldOffsetX = (gamePadState2.ThumbSticks.Left.X ) * 50;
                    shieldOffsetZ = (gamePadState2.ThumbSticks.Left.Y ) * 50;
                }
                else
                {
                    // Locked: reapply the saved offset so the shield travels with the base, and
                    // rebuild plane and sphere from the new position at the size held when it
                    // locked.
                    shieldb.position.X = position.X + shieldOffsetX;
                    shieldb.position.Z = position.Z - shieldOffsetZ;

                    shieldb.ShieldWallb.Normal = shieldb.position - turret.position;
                    shieldb.ShieldWallb.D = -Vector3.Dot(shieldb.ShieldWallb.Normal, shieldb.position);
                    shieldb.ShieldSphereb.Center = turret.position;
                    shieldb.ShieldSphereb.Radius = (shieldb.scale * 75) + 0.01f;
                }

                //firing code
                if ((gamePadState2.ThumbSticks.Right.X * gamePadState2.ThumbSticks.Right.X) + (gamePadState2.ThumbSticks.Right.Y * gamePadState2.ThumbSticks.Right.Y) > 0.75)
                {
                    // Bands by squared tilt: above 0.75 (tilt about 0.87) shoots every 16 updates,
                    // above 0.4 (about 0.63) every 32, and above 0.15 (about 0.39) every 48;
                    // anything less is idle. Harder pushes fire faster.
                    firing = 1;
                    FireRate = 16;
                }
                else if ((gamePadState2.ThumbSticks.Right.X * gamePadState2.ThumbSticks.Right.X) + (gamePadState2.ThumbSticks.Right.Y * gamePadState2.ThumbSticks.Right.Y) <= 0.75
                    && (gamePadState2.ThumbSticks.Right.X * gamePadState2.ThumbSticks.Right.X) + (gamePadState2.ThumbSticks.Right.Y * gamePadState2.ThumbSticks.Right.Y) > 0.4)
                {
                    firing = 2;
                    FireRate = 32;
                }
                else if ((gamePadState2.ThumbSticks.Right.X * gamePadState2.ThumbSticks.Right.X) + (gamePadState2.ThumbSticks.Right.Y * gamePadState2.ThumbSticks.Right.Y) <= 0.4
                    && (gamePadState2.ThumbSticks.Right.X * gamePadState2.ThumbSticks.Right.X) + (gamePadState2.ThumbSticks.Right.Y * gamePadState2.ThumbSticks.Right.Y) > 0.15)
                {
                    firing = 3;
                    FireRate = 48;
                }
                else
                {
                    firing = 0;
                }

                if (firing != 0)
                {


                    // counter counts updates since the last shot; each weapon fires when it equals
                    // its target exactly, then restarts from 0.
                    counter++;

                    if (firing != 0 && wasFiring == 0)
                    {
                        // Starting to fire jumps counter to FireRate, so most weapons shoot on the
                        // very first update. Explosive needs FireRate + 10 and waits 10 more
                        // updates: in band 1 its first rocket comes 10 updates in, then one every
                        // 26.
                        counter = FireRate;
                    }

                    if (firing != wasFiring && wasFiring != 0)
                    {
                        // Switching between two firing bands restarts the count at 0, so the full
                        // new interval passes before the next shot.
                        counter = 0;
                    }

                    // Weapons differ in the game1.firing call, sound cue and rumble; Explosive
                    // alone rumbles harder (0.8) and longer (12 updates).
                    switch (weapon)
                    {
                        case Weapon.Basic:
                            GamePad.SetVibration(Me, 0, 0);
                            if (counter == FireRate)
                            {
                                game1.firing.FireBullet(turret, playerdata);
                                this.game1.audioComponent.PlayCue("Pfire_01");
                                Vibration(Me, 0.5f, 0.5f, 7);

                                counter = 0;
                            }
                            break;

                        case Weapon.TriParrallel:
                            if (counter == FireRate)
                            {
                                game1.firing.FireTriParrellel(turret, playerdata);
                                this.game1.audioComponent.PlayCue("Pfire_01");
                                Vibration(Me, 0.5f, 0.5f, 7);

                                counter = 0;
                            }
                            break;

                        case Weapon.TriShot:

                            if (counter == FireRate)
                            {
                                game1.firing.FireTrishot(turret, playerdata);
                                this.game1.audioComponent.PlayCue("Pfire_01");
                                Vibration(Me, 0.5f, 0.5f, 7);

                                counter = 0;
                            }
                            break;

                        case Weapon.FatCannon:
                            if (counter == FireRate)
                            {
                                game1.firing.FireFatCannon(turret, playerdata);
                                this.game1.audioComponent.PlayCue("Pfire_02");
                                Vibration(Me, 0.5f, 0.5f, 7);


                                counter = 0;
                            }
                            break;

                        case Weapon.Explosive:
                            if (counter == FireRate + 10)
                            {
                                game1.firing.FireExplosive(turret, playerdata);
                                this.game1.audioComponent.PlayCue("Pfire_Rocket");
                                Vibration(Me, 0.8f, 0.8f, 12);


                                counter = 0;
                            }
                            break;
                        case Weapon.WallCannon:
                            if (counter == FireRate)
                            {
                                game1.firing.FireWallCannon(turret, playerdata);
                                this.game1.audioComponent.PlayCue("fire_Wall");
                                Vibration(Me, 0.5f, 0.5f, 7);

                                counter = 0;
                            }
                            break;

                    }
                }

                // Adding 0.5 before the cast rounds, so the trigger counts as pressed from 0.5.
                // Only the press edge, 0 last update and 1 now, toggles the lock.
                LTrig = (int)(gamePadState2.Triggers.Left + 0.5f);
                OLTrig = (int)(OldgamePadState2.Triggers.Left + 0.5f);
                if (LTrig == 1 && OLTrig == 0)
                {
                    // An unlocked shield locks only if the left stick is tilted past 0.1, so a
                    // shrunken 0.01 shield cannot be locked; a locked shield always unlocks.
                    if (!shieldlock)
                    {
                        if ((gamePadState2.ThumbSticks.Left.X * gamePadState2.ThumbSticks.Left.X) + (gamePadState2.ThumbSticks.Left.Y * gamePadState2.ThumbSticks.Left.Y) > 0.1 * 0.1)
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

                // Runs before OldgamePadState2 is overwritten below, so UpdatePlayerPos still sees
                // the last update's pad state.
                game1.UpdatePlayerPos(this, gamePadState2, OldgamePadState2);
                game1.TestcollisionP(this, game1.Pickups);

                // Ticks the rumble timer set by Vibration.
                this.Vibrationtrack(ref this.RumbleCount);
               

                wasFiring = firing;
                if (health > 0)
                {
                    Ohealth = health;
                }

                OldgamePadState2 = gamePadState2;

                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Starts rumble on the given pad and sets how many updates it lasts in this player's
        /// RumbleCount.
        /// </summary>
        public void Vibration(PlayerIndex Iplayer, float leftR, float rightR, int timeR)
        {
            GamePad.SetVibration(Iplayer, leftR, rightR);
            RumbleCount = timeR;

        }

        /// <summary>
        /// Called once per update with RumbleCount. It counts down while the count is non-zero and,
        /// at zero, sets pad Me's rumble to off on every call. For example, a count of 7 is used up
        /// over seven calls and the eighth switches the motors off.
        /// </summary>
        public void Vibrationtrack(ref int timeCounter)
        {
            if (timeCounter != 0)
            {
                  
                timeCounter--;
                

            }
            else
            {
                GamePad.SetVibration(Me, 0, 0);
            }
        }

        /// <summary>
        /// Ids 1 to 6 swap the weapon and the turret model: the plain models for player 0, the B
        /// models for player 9. Heal ids add 40 capped at 100, so 80 becomes 100. Player 0 heals on
        /// 7 and 9, player 9 only on 9; other ids do nothing. The cap also pulls the starting 110
        /// down to 100 on the first heal.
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
                    case 7:
                        health += 40;
                        if (health > 100)
                        {
                            health = 100;
                        }
                        break;
                    case 9:
                        health += 40f;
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
                        health += 40f;
                        if (health > 100)
                        {
                            health = 100;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Base and turret draw with alpha blending off. The shield draws through
        /// DrawGameComponentAB with the depth buffer off, so no depth test hides it behind geometry
        /// already drawn. Both states are set back on afterwards.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (alive)
            {
                game1.graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                game1.DrawGameComponent(this);
                game1.DrawGameComponent(this.turret);
                game1.graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;

                game1.graphics.GraphicsDevice.RenderState.DepthBufferEnable = false;
                game1.DrawGameComponentAB(shieldb);
                game1.graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;


                base.Draw(gameTime);
            }
        }
    }
}
