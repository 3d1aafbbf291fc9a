/*
 * Runs the game's front-end and overlay menus as a state machine driven by FEstate, one step per
 * frame. Update polls all four gamepads and turns the active player's stick or d-pad into
 * one-frame direction events. It then runs the current substate's one-time entry block and that
 * screen's input handling, and stores this frame's pad states last for the next edge check. Menu
 * items are gameComponent models built once in the constructor and grouped into per-screen lists;
 * several items belong to more than one list, so each screen re-positions and re-flags them on
 * entry. Selected, Levelselect and the digit helpers move the highlight and level number, and Draw
 * renders whichever screen FEstate names through Game1's drawing helpers.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bullet_Trap
{
    /// <summary>
    /// Owns every menu model and the substate machine. Update must run once per frame because the
    /// pad states used for edge detection are only saved at its end. Every access to Game casts it
    /// to Game1, so this component only works inside a Game1.
    /// </summary>
    public class MenuController : gameComponent
    {
        /// <summary>
        /// Index of the highlighted entry in the list the current screen passes to Selected. It
        /// stays between 0 and that list's Count minus 1 and is reset to 0 on every screen entry
        /// and exit. The bracketed numbers beside the fields below are the menuItem values that
        /// select each item.
        /// </summary>
        private int menuItem;

        /// <summary>
        /// Boot screen items. Only the first is shown at start; once Boot's counter reaches 121 it
        /// is hidden and the title and press-start items replace it.
        /// </summary>
        private gameComponent LV0BriveNoLogo;
        private gameComponent LV0Title;
        private gameComponent LV0Press_Start;

        /// <summary>
        /// Main menu items. The bracketed numbers are the cases of the LV1 confirm switch in
        /// Update. LV1Quit is also the last entry of the pause, win and defeat lists, so those
        /// screens move and re-flag this same instance.
        /// </summary>
        private gameComponent LV1Mission_Mode;//[0]
        private gameComponent LV1VS_Mode;//[1]
        private gameComponent LV1Instructions;//[2]
        private gameComponent LV1Quit;//[3]

        /// <summary>
        /// LV2Stage is the level row on both the mission and versus setup screens. LV2Digit1 and
        /// LV2Digit2 show the tens and ones digits of the chosen level. They belong to no list, so
        /// every screen that uses them enables, shows and hides them by hand.
        /// </summary>
        private gameComponent LV2Stage;//[0]
        private gameComponent LV2Difficulty;//[1]
        private gameComponent LV2Digit1;
        private gameComponent LV2Digit2;
        /// <summary>
        /// Shared by LV2MM, LV2VS, LV2CS, LV31W and LV32W, so disableList on any of those lists
        /// also hides and un-flags this item.
        /// </summary>
        private gameComponent LV2Back;//[2]
        /// <summary>
        /// World point that Draw projects to the screen to place the mission level name; textposMP
        /// plays the same part on the versus screen. screenPos3D and MoveAdjust2D are overwritten
        /// on every Draw and hold no state between frames.
        /// </summary>
        public Vector3 textposSP;
        public Vector3 screenPos3D;
        public Vector2 MoveAdjust2D;

        /// <summary>
        /// Headers for the two versus result screens, shown through enableHeader rather than kept
        /// in a list.
        /// </summary>
        private gameComponent LV3P1_Wins;
        private gameComponent LV3P2_Wins;
        public Vector3 textposMP;
        /// <summary>
        /// LV3Continue is entry 0 of both the pause and win lists. LV3Retry is entry 0 of the
        /// defeat list and of both versus result lists. LV3Victory and LV3Defeat serve as headers.
        /// </summary>
        private gameComponent LV3Continue;//[0]
        private gameComponent LV3Retry;
        private gameComponent LV3Victory;
        private gameComponent LV3Defeat;

        /// <summary>
        /// Five backdrop models, one at the centre and one at each corner of the menu plane. Each
        /// screen's entry block swaps their model and scale, and Draw picks which of them to render
        /// for the current screen.
        /// </summary>
        private gameComponent PA_Center;
        private gameComponent PA_TLeft;
        private gameComponent PA_TRight;
        private gameComponent PA_BLeft;
        private gameComponent PA_BRight;

        private bool PDOn;
        
        #region states
        /// <summary>
        /// LV1 is the main menu. LV2MM, LV2VS and LV2CS are the mission setup, versus setup and
        /// instructions screens. LV3PS, LV3WS and LV3DS are the pause, win and defeat overlays, and
        /// LV31W and LV32W are the versus results. The rest cover the ending, the credits and the
        /// trial purchase flow. NoMenu has no case in Update, so while it is set the controller
        /// only reads pads and Game1.state runs play.
        /// </summary>
        public enum FE_Substate
        {
            NoMenu,
            Boot,
            LV1,
            LV2MM,
            LV2VS,
            LV2CS,
            LV3PS,
            LV3WS,
            LV3DS,
            LV31W,
            LV32W,
            GameDone,
            Credits,
            Advert,
            Market,
            Purchased
        };

        /// <summary>
        /// FEstate is the screen to run this frame; FEoldState names the last screen whose entry
        /// block ran. Each case runs its setup only while the two differ, so a transition that sets
        /// only FEstate makes the target's setup run on its next frame, while setting both skips
        /// the setup. FEstate is public and can be assigned from outside to open an overlay.
        /// </summary>
        public FE_Substate FEstate = FE_Substate.Boot;
        public FE_Substate FEoldState = FE_Substate.Boot;
        #endregion

        /// <summary>
        /// Current and previous-frame states of pads One to Four in slots 0 to 3. A button counts
        /// as pressed only when it is Pressed now and was Released in OldFEgamePadState, so holding
        /// A fires one confirm, not one per frame.
        /// </summary>
        GamePadState[] FEgamePadState = new GamePadState[4];
        GamePadState[] OldFEgamePadState = new GamePadState[4];

        /// <summary>
        /// One-frame direction events decoded from the active player's left stick or d-pad. stickd
        /// holds this frame's event and Oldstickd the previous frame's. Selected and Levelselect
        /// act only when the two differ.
        /// </summary>
        enum stickD
        {
            stickUp,
            stickNeutral,
            stickDown,
            stickLeft,
            stickRight
        } private stickD stickd = stickD.stickNeutral, Oldstickd = stickD.stickNeutral;

        /// <summary>
        /// Controls picture for the instructions screen. It is in no list, so its 0.75 scale set in
        /// the constructor survives, and the LV2CS case shows and hides it directly.
        /// </summary>
        private gameComponent LV2Controls;

        /// <summary>
        /// Per-screen item lists. The order of the Add calls sets each item's menuItem index, so
        /// reordering them changes which action a confirm triggers in Update's switches.
        /// </summary>
        private List<gameComponent> LV0;
        private List<gameComponent> LV1;
        private List<gameComponent> LV2MM;
        private List<gameComponent> LV2VS;
        private List<gameComponent> LV2CS;
        private List<gameComponent> LV3PS;
        private List<gameComponent> LV3WS;
        private List<gameComponent> LV3DS;
        private List<gameComponent> LV31W;
        private List<gameComponent> LV32W;


        /// <summary>
        /// Builds every menu model once, registers each in Game.Components, groups them into the
        /// screen lists and hides everything except the boot logo. Game1.modelDump must already be
        /// assigned, because every model is read from it here.
        /// </summary>
        public MenuController(Game game)
            : base(game)
        {
            #region list init
            LV0 = new List<gameComponent>();
            LV1 = new List<gameComponent>();
            LV2MM = new List<gameComponent>();
            LV2VS = new List<gameComponent>();
            LV2CS = new List<gameComponent>();
            LV3PS = new List<gameComponent>();
            LV3WS = new List<gameComponent>();
            LV3DS = new List<gameComponent>();
            LV31W = new List<gameComponent>();
            LV32W = new List<gameComponent>();
            #endregion
            #region LV0
            ((Game1)Game).Components.Add(LV0BriveNoLogo = new gameComponent(((Game1)Game)));
            // Only this logo is enabled and visible at start; the Boot case reveals the title and
            // press-start items later.
            LV0.Add(LV0BriveNoLogo);
            LV0BriveNoLogo.model = ((Game1)Game).modelDump.FE_Radiation_Burn;

            ((Game1)Game).Components.Add(LV0Title = new gameComponent(((Game1)Game)));
            LV0.Add(LV0Title);
            LV0Title.model = ((Game1)Game).modelDump.FE_Title;

            ((Game1)Game).Components.Add(LV0Press_Start = new gameComponent(((Game1)Game)));
            LV0.Add(LV0Press_Start);
            LV0Press_Start.model = ((Game1)Game).modelDump.FE_Press_Start;

            LV0BriveNoLogo.Enabled = true;
            LV0BriveNoLogo.Visible = true;

            LV0Title.Enabled = false;
            LV0Title.Visible = false;

            LV0Press_Start.Enabled = false;
            LV0Press_Start.Visible = false;


            #endregion
            #region LV1
            ((Game1)Game).Components.Add(LV1Mission_Mode = new gameComponent(((Game1)Game)));
            LV1.Add(LV1Mission_Mode);
            LV1Mission_Mode.model = ((Game1)Game).modelDump.FE_Mission_Mode;

            ((Game1)Game).Components.Add(LV1VS_Mode = new gameComponent(((Game1)Game)));
            LV1.Add(LV1VS_Mode);
            LV1VS_Mode.model = ((Game1)Game).modelDump.FE_VS_Mode;

            ((Game1)Game).Components.Add(LV1Instructions = new gameComponent(((Game1)Game)));
            LV1.Add(LV1Instructions);
            LV1Instructions.model = ((Game1)Game).modelDump.FE_Instructions;

            ((Game1)Game).Components.Add(LV1Quit = new gameComponent(((Game1)Game)));
            LV1.Add(LV1Quit);
            LV1Quit.model = ((Game1)Game).modelDump.FE_Quit;
            #endregion
            #region LV2
            ((Game1)Game).Components.Add(LV2Back = new gameComponent(((Game1)Game)));
            // Back and Stage are created before any list takes them, because the same instances
            // are added to several lists below.
            LV2Back.model = ((Game1)Game).modelDump.FE_Back;

            ((Game1)Game).Components.Add(LV2Stage = new gameComponent(((Game1)Game)));
            LV2Stage.model = ((Game1)Game).modelDump.FE_Stage;

            //digit1
            ((Game1)Game).Components.Add(LV2Digit1 = new gameComponent(((Game1)Game)));
            // The digit models start as 0 and 1, which reads as level 1. The setup screens
            // overwrite them through getdigit1 and getdigit2 when they open.
            LV2Digit1.model = ((Game1)Game).modelDump.FE_0R;

            //digit2
            ((Game1)Game).Components.Add(LV2Digit2 = new gameComponent(((Game1)Game)));
            LV2Digit2.model = ((Game1)Game).modelDump.FE_1R;

            LV2Digit1.Enabled = false;
            LV2Digit2.Enabled = false;

            LV2Digit1.Visible = false;
            LV2Digit2.Visible = false;
            

            ((Game1)Game).Components.Add(LV2Difficulty = new gameComponent(((Game1)Game)));
            LV2Difficulty.model = ((Game1)Game).modelDump.FE_Normal;

            // Mission setup order is Stage [0], Difficulty [1], Back [2], matching the cases of
            // the LV2MM menuItem switch in Update.
            LV2MM.Add(LV2Stage);
            LV2MM.Add(LV2Difficulty);
            LV2MM.Add(LV2Back);

            // Z of the point where the mission level name is drawn; Draw projects it through the
            // camera each frame.
            textposSP = new Vector3(0, 0, 50);

            // Versus setup order is Stage [0] and Back [1]; there is no difficulty row here.
            LV2VS.Add(LV2Stage);
            LV2VS.Add(LV2Back);

            textposMP = new Vector3(0, 0, 110);

            screenPos3D = Vector3.Zero;
            MoveAdjust2D = Vector2.Zero;

            // Instructions hold only Back, so Selected can never move menuItem off 0 on that
            // screen.
            LV2CS.Add(LV2Back);

            ((Game1)Game).Components.Add(LV2Controls = new gameComponent(((Game1)Game)));
            LV2Controls.model = ((Game1)Game).modelDump.FE_Controls;

            LV2Controls.Enabled = false;
            LV2Controls.Visible = false;
            // This scale is set once. enableList never touches LV2Controls, so the scale is not
            // reset to 0.7 like list items are.
            LV2Controls.scale = 0.75f;
            #endregion

            //***LV3***
            #region LV3PS
             
            ((Game1)Game).Components.Add(LV3Continue = new gameComponent(((Game1)Game)));
            LV3Continue.model = ((Game1)Game).modelDump.FE_Continue;

            // Pause order is Continue [0] and Quit [1]. DrawOrder 9 here is higher than the 6
            // given to the backdrop pieces below.
            LV3PS.Add(LV3Continue);
            LV3Continue.DrawOrder = 9;
            LV3PS.Add(LV1Quit);
            LV1Quit.DrawOrder = 9;
            #endregion
            #region LV3WS

            ((Game1)Game).Components.Add(LV3Victory = new gameComponent(((Game1)Game)));
            LV3Victory.model = ((Game1)Game).modelDump.FE_Victory;

            // The win list reuses the pause list's Continue and Quit instances, so whichever
            // screen opens last sets their positions.
            LV3WS.Add(LV3Continue);
            LV3WS.Add(LV1Quit);
            #endregion
            #region LV3DS

            ((Game1)Game).Components.Add(LV3Defeat = new gameComponent(((Game1)Game)));
            LV3Defeat.model = ((Game1)Game).modelDump.FE_Defeat;

            ((Game1)Game).Components.Add(LV3Retry = new gameComponent(((Game1)Game)));
            LV3Retry.model = ((Game1)Game).modelDump.FE_Retry;

            // Defeat order is Retry [0] and Quit [1].
            LV3DS.Add(LV3Retry);
            LV3DS.Add(LV1Quit);
            #endregion


            #region LV31W

            // Both versus result lists hold the same Retry and Back instances in the same order,
            // Retry [0] and Back [1].
            LV31W.Add(LV3Retry);
            LV31W.Add(LV2Back);

            ((Game1)Game).Components.Add(LV3P1_Wins = new gameComponent(((Game1)Game)));
            LV3P1_Wins.model = ((Game1)Game).modelDump.FE_P1_Wins;
            #endregion
            #region LV32W
            ((Game1)Game).Components.Add(LV3P2_Wins = new gameComponent(((Game1)Game)));
            LV3P2_Wins.model = ((Game1)Game).modelDump.FE_P2_Wins;

            LV32W.Add(LV3Retry);
            LV32W.Add(LV2Back);
            #endregion

            ((Game1)Game).Components.Add(PA_Center = new gameComponent(((Game1)Game)));
            ((Game1)Game).Components.Add(PA_TLeft = new gameComponent(((Game1)Game)));
            ((Game1)Game).Components.Add(PA_TRight = new gameComponent(((Game1)Game)));
            ((Game1)Game).Components.Add(PA_BLeft = new gameComponent(((Game1)Game)));
            ((Game1)Game).Components.Add(PA_BRight = new gameComponent(((Game1)Game)));

            // The backdrop sits on the same Y = 200 plane as the menu items, with the corners at X
            // ±250 and Z ±150 around the centre piece.
            PA_Center.position = new Vector3(0, 200, 0);
            PA_Center.DrawOrder = 6;

            PA_TLeft.position = new Vector3(-250, 200, -150);
            PA_TLeft.DrawOrder = 6;

            PA_TRight.position = new Vector3(250, 200, -150);
            PA_TRight.DrawOrder = 6;

            PA_BLeft.position = new Vector3(-250, 200, 150);
            PA_BLeft.DrawOrder = 6;

            PA_BRight.position = new Vector3(250, 200, 150);
            PA_BRight.DrawOrder = 6;

            
            #region list disable
            // Every screen list except LV0 starts hidden. disableList also clears each item's
            // flag, including LV1[0]'s.
            disableList(LV1);
            disableList(LV2MM);
            disableList(LV2VS);
            disableList(LV2CS);
            disableList(LV3PS);
            disableList(LV3WS);
            disableList(LV3DS);
            disableList(LV31W);
            disableList(LV32W);
            #endregion

            // Restores the Mission Mode highlight that disableList just cleared, so the first main
            // menu visit opens on entry 0.
            LV1[0].flag = 1;
        }
        /// <summary>
        /// Adds nothing beyond base setup; all menu state is prepared in the constructor.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Frames the Purchased screen waits before checking trial status. It starts at 60 and is
        /// only decremented in this class.
        /// </summary>
        private int pdelay = 60;

        /// <summary>
        /// One Explosion reused for every burst on the ending screen, created by the GameDone entry
        /// block. Draw's GameDone branch reads it, so that entry block has to run in Update first.
        /// FWcounter is the countdown in frames to the next launch.
        /// </summary>
        private Explosion firework;
        private int FWcounter;
        /// <summary>
        /// The per-frame order matters: poll the pads, decode the direction, run the substate, then
        /// save the old states. Saving last means every comparison made in this frame uses the
        /// previous frame's pads.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // All four pads are polled every frame because the Boot screen accepts Start or A from
            // any of them. Slot i maps to PlayerIndex One to Four.
            for (int i = 0; i < 4; i++)
            {
                switch (i)
                {
                    case 0:
                        FEgamePadState[i] = GamePad.GetState(PlayerIndex.One);
                        break;
                    case 1:
                        FEgamePadState[i] = GamePad.GetState(PlayerIndex.Two);
                        break;
                    case 2:
                        FEgamePadState[i] = GamePad.GetState(PlayerIndex.Three);
                        break;
                    case 3:
                        FEgamePadState[i] = GamePad.GetState(PlayerIndex.Four);
                        break;
                }
            }

            // Directions are read only from the pad that claimed the menu at boot, and not while
            // the Guide overlay is open. When this is skipped, stickd keeps its previous value.
            if (!Guide.IsVisible && ((Game1)Game).activePlayer != -1)
            {
                int j = ((Game1)Game).activePlayer;
                // Edge-triggered: up fires only on the frame the stick crosses above 0.75, or the
                // frame d-pad up goes from Released to Pressed. Example: Y at 0.6 last frame and
                // 0.8 now gives stickUp; Y at 0.9 in both frames gives neutral, so one push moves
                // one item. Up is checked first, then down, right and left, so the earlier
                // direction wins if several fire together.
                if ((FEgamePadState[j].ThumbSticks.Left.Y > 0.75f && OldFEgamePadState[j].ThumbSticks.Left.Y < 0.75f) || (FEgamePadState[j].DPad.Up == ButtonState.Pressed && OldFEgamePadState[j].DPad.Up == ButtonState.Released))
                {
                    stickd = stickD.stickUp;
                }
                else if ((FEgamePadState[j].ThumbSticks.Left.Y < -0.75f && OldFEgamePadState[j].ThumbSticks.Left.Y > -0.75f) || (FEgamePadState[j].DPad.Down == ButtonState.Pressed && OldFEgamePadState[j].DPad.Down == ButtonState.Released))
                {
                    stickd = stickD.stickDown;
                }
                else if ((FEgamePadState[j].ThumbSticks.Left.X > 0.75f && OldFEgamePadState[j].ThumbSticks.Left.X < 0.75f) || (FEgamePadState[j].DPad.Right == ButtonState.Pressed && OldFEgamePadState[j].DPad.Right == ButtonState.Released))
                {
                    stickd = stickD.stickRight;
                }
                else if ((FEgamePadState[j].ThumbSticks.Left.X < -0.75f && OldFEgamePadState[j].ThumbSticks.Left.X > -0.75f) || (FEgamePadState[j].DPad.Left == ButtonState.Pressed && OldFEgamePadState[j].DPad.Left == ButtonState.Released))
                {
                    stickd = stickD.stickLeft;
                }
                else
                {
                    // Neutral is any frame without a fresh crossing or press, including frames
                    // where a direction is simply held.
                    stickd = stickD.stickNeutral;
                }
            }

            // Only the case for the current FEstate runs. NoMenu has no case, so nothing happens
            // here while gameplay runs.
            switch (FEstate)
            {
                case FE_Substate.Boot:
                    // counter grows only up to 121, and the block below needs exactly 121. Once it
                    // is reached, the block runs on every later Boot frame, re-applying the
                    // visibility, positions and backdrop models each time and animating the
                    // prompt.
                    if (counter < 121)
                    {
                        counter++;
                    }
                    if (counter > 120 && counter < 122)
                    {
                        LV0BriveNoLogo.Visible = false;
                        LV0BriveNoLogo.Enabled = false;

                        LV0Title.Visible = true;
                        LV0Title.Enabled = true;

                        LV0Press_Start.Visible = true;
                        LV0Press_Start.Enabled = true;

                        LV0Title.position = new Vector3(0, 200, -100);
                        LV0Press_Start.position = new Vector3(0, 200, 100);

                        PA_BLeft.scale = 1.8f;
                        PA_BLeft.model = ((Game1)Game).modelDump.FE_VictoryR;

                        PA_BRight.scale = 1.8f;
                        PA_BRight.model = ((Game1)Game).modelDump.FE_VictoryB;

                        // Press-start pulse. The item's counter holds the direction, 0 for growing
                        // and 1 for shrinking. Scale moves 0.005 per frame between 0.4 and 0.7, so
                        // one full swing from 0.4 to 0.7 takes about 60 frames.
                        if (LV0Press_Start.counter == 0)
                        {
                            if (LV0Press_Start.scale < 0.7)
                            {
                                LV0Press_Start.scale += 0.005f;
                            }
                            else
                            {
                                LV0Press_Start.counter = 1;
                            }
                        }
                        else if (LV0Press_Start.counter == 1)
                        {
                            if (LV0Press_Start.scale > 0.4)
                            {
                                LV0Press_Start.scale -= 0.005f;
                            }
                            else
                            {
                                LV0Press_Start.counter = 0;
                            }
                        }

                        // Trial mode caps versus at 3 levels and mission at 9, and pulls the
                        // stored mission level down to 9 if it is higher. The Purchased case
                        // raises these caps to 12 and 50.
                        if (Guide.IsTrialMode)
                        {
                            ((Game1)Game).levelMaxMP = 3;
                            ((Game1)Game).levelMaxSP = 9;
                            if (((Game1)Game).level > 9)
                            {
                                ((Game1)Game).level = 9;
                            }
                        }

                        // Any pad can claim the menu: a fresh Start or A press on pad i makes i
                        // the activePlayer that every later screen reads. If two pads press on the
                        // same frame, the loop leaves the higher index as activePlayer. This only
                        // runs after the 121-frame delay, because the check sits inside that
                        // block.
                        for (int i = 0; i < 4; i++)
                        {
                            if ((FEgamePadState[i].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[i].Buttons.Start == ButtonState.Released) || (FEgamePadState[i].Buttons.A == ButtonState.Pressed && OldFEgamePadState[i].Buttons.A == ButtonState.Released))
                            {
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                disableList(LV0);
                                FEoldState = FEstate;
                                FEstate = FE_Substate.LV1;
                                // Sets the highlight on Mission Mode; the LV1 entry block applies
                                // it again when it runs on the next frame.
                                LV1[0].flag = 1;
                                ((Game1)Game).activePlayer = i;
                            }
                        }
                    }
                    break;
                case FE_Substate.LV1:
                    // The LV1 entry block runs whenever the menu arrives from another screen,
                    // because FEoldState still names that other screen.
                    if (FEoldState != FE_Substate.LV1)
                    {
                        FEoldState = FEstate;
                        menuItem = 0;

                        enableList(LV1);
                        enableHeader(LV0Title);
                        LV1[0].flag = 1;
                        // Main menu rows are 80 units apart in Z, from -60 down to 180. Z grows
                        // with the list index, the same direction the down stick moves menuItem.
                        // The header goes at -180 through enableHeader.
                        LV1[0].position = new Vector3(0, 200, -60);
                        LV1[1].position = new Vector3(0, 200, 20);
                        LV1[2].position = new Vector3(0, 200, 100);
                        LV1[3].position = new Vector3(0, 200, 180);

                        // All flags are cleared and only entry 0 is flagged, matching menuItem =
                        // 0, so no highlight left from an earlier visit survives.
                        foreach (gameComponent g in LV1)
                        {
                            g.flag = 0;
                        }
                        LV1[0].flag = 1;


                        // Resets all four backdrop corners, since the Boot case had enlarged the
                        // bottom pair to 1.8.
                        PA_TLeft.scale = 1;
                        PA_TLeft.model = ((Game1)Game).modelDump.FE_VictoryR;

                        PA_TRight.scale = 1;
                        PA_TRight.model = ((Game1)Game).modelDump.FE_VictoryB;

                        PA_BLeft.scale = 1;
                        PA_BLeft.model = ((Game1)Game).modelDump.FE_VictoryR;

                        PA_BRight.scale = 1;
                        PA_BRight.model = ((Game1)Game).modelDump.FE_DefeatSP;
                    }

                    // Selected runs before the confirm check, so a move and a confirm on the same
                    // frame act on the newly highlighted item.
                    Selected(LV1);

                    // Only the activePlayer's fresh Start or A counts, and only while the Guide is
                    // closed. Cases 0 to 2 set only FEstate, so FEoldState still reads LV1 and the
                    // target screen's entry block runs on the next frame.
                    if (!Guide.IsVisible && ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released))))
                    {
                        switch (menuItem)
                        {
                            case 0:
                                FEstate = FE_Substate.LV2MM;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                break;
                            case 1:
                                FEstate = FE_Substate.LV2VS;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                break;
                            case 2:
                                FEstate = FE_Substate.LV2CS;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                break;
                            case 3:
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                // In trial mode, Quit leads into the advert and purchase flow
                                // instead of exiting; otherwise Game1.Exit ends the game.
                                if (Guide.IsTrialMode)
                                {
                                    ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                    FEoldState = FEstate;
                                    FEstate = FE_Substate.Advert;
                                    LV1[0].flag = 1;
                                }
                                else
                                {
                                    ((Game1)Game).Exit();
                                }
                                break;
                            default:
                                break;
                        }
                        // Whatever was chosen, the main menu and its title are hidden here; the
                        // next screen's entry block shows its own items.
                        menuItem = 0;
                        disableHeader(LV0Title);
                        disableList(LV1);
                    }
                    break;
                case FE_Substate.LV2MM:
                    // Mission setup entry. It hides the title and the main menu again, then shows
                    // Stage, Difficulty, Back and the Mission Mode header.
                    if (FEoldState != FE_Substate.LV2MM)
                    {
                        FEoldState = FEstate;
                        menuItem = 0;

                        disableHeader(LV0Title);
                        disableList(LV1);

                        enableList(LV2MM);
                        enableHeader(LV1Mission_Mode);

                        //digit1

                        LV2Digit1.position = new Vector3(-30, 200, -15);
                        LV2Digit1.Enabled = true;
                        LV2Digit1.Visible = true;

                        //digit2

                        LV2Digit2.position = new Vector3(30, 200, -15);
                        LV2Digit2.Enabled = true;
                        LV2Digit2.Visible = true;

                        // The digits show the stored Game1.level. For example, level 7 gives tens
                        // digit 0 and ones digit 7.
                        getdigit1(((Game1)Game).level);
                        getdigit2(((Game1)Game).level);

                        LV2MM[0].position = new Vector3(0, 200, -100);
                        LV2MM[1].position = new Vector3(0, 200, 110);
                        LV2MM[2].position = new Vector3(0, 200, 175);

                        PA_TLeft.scale = 1;
                        PA_TLeft.model = ((Game1)Game).modelDump.FE_VictoryR;

                        PA_TRight.scale = 1;
                        PA_TRight.model = ((Game1)Game).modelDump.FE_DefeatSP;

                        PA_BLeft.scale = 1;
                        PA_BLeft.model = ((Game1)Game).modelDump.FE_VictoryB;

                        PA_BRight.scale = 1;
                        PA_BRight.model = ((Game1)Game).modelDump.FE_DefeatSP;

                        // The Difficulty row's model follows the stored difficulty, so coming back
                        // to this screen shows the current setting.
                        switch (((Game1)Game).difficulty)
                        {
                            case Game1.Difficulty.easy:
                                LV2Difficulty.model = ((Game1)Game).modelDump.FE_Easy;
                                break;
                            case Game1.Difficulty.normal:
                                LV2Difficulty.model = ((Game1)Game).modelDump.FE_Normal;
                                break;
                            case Game1.Difficulty.hard:
                                LV2Difficulty.model = ((Game1)Game).modelDump.FE_Hard;
                                break;
                        }
                    }
                    // Case 0 is the level row and starts the mission, case 1 cycles difficulty,
                    // and case 2 goes back.
                    Selected(LV2MM);
                    switch (menuItem)
                    {
                        case 0:
                            // Left and right change Game1.level, passed by ref, between 1 and
                            // levelProgress, and the digits are updated. A fresh Start or A on
                            // this row switches Game1.state to single-player play.
                            Levelselect(((Game1)Game).levelProgress, ref ((Game1)Game).level);

                            if ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)))
                            {
                                ((Game1)Game).state = Game1.GameState.SPlayerIG;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");

                                disableHeader(LV1Mission_Mode);
                                disableList(LV2MM);

                                //digit1
                                LV2Digit1.Enabled = false;
                                LV2Digit1.Visible = false;

                                //digit2
                                LV2Digit2.Enabled = false;
                                LV2Digit2.Visible = false;

                                // Setting both FEstate and FEoldState to NoMenu means no entry
                                // block runs until another screen is assigned.
                                menuItem = 0;
                                FEstate = FE_Substate.NoMenu;
                                FEoldState = FEstate;
                            }
                            break;
                        case 1:
                            if ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)))
                            {
                                // Each confirm on the Difficulty row cycles easy to normal to hard
                                // and back to easy. It writes Game1.difficulty and swaps the row's
                                // model to match.
                                switch (((Game1)Game).difficulty)
                                {
                                    case Game1.Difficulty.easy:
                                        ((Game1)Game).difficulty = Game1.Difficulty.normal;
                                        LV2Difficulty.model = ((Game1)Game).modelDump.FE_Normal;
                                        ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                        break;
                                    case Game1.Difficulty.normal:
                                        ((Game1)Game).difficulty = Game1.Difficulty.hard;
                                        LV2Difficulty.model = ((Game1)Game).modelDump.FE_Hard;
                                        ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                        break;
                                    case Game1.Difficulty.hard:
                                        ((Game1)Game).difficulty = Game1.Difficulty.easy;
                                        LV2Difficulty.model = ((Game1)Game).modelDump.FE_Easy;
                                        ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                        break;
                                }
                            }
                            break;
                        case 2:
                            if ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)))
                            {
                                // FEoldState stays LV2MM, so the LV1 entry block runs next frame
                                // and shows the main menu again. The digits have to be hidden by
                                // hand here because no list holds them.
                                FEstate = FE_Substate.LV1;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");

                                disableHeader(LV1Mission_Mode);
                                disableList(LV2MM);

                                //digit1
                                LV2Digit1.Enabled = false;
                                LV2Digit1.Visible = false;

                                //digit2
                                LV2Digit2.Enabled = false;
                                LV2Digit2.Visible = false;

                                menuItem = 0;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case FE_Substate.LV2VS:
                    // Versus setup entry. It mirrors the mission screen but uses levelMP and has
                    // no difficulty row.
                    if (FEoldState != FE_Substate.LV2VS)
                    {
                        FEoldState = FEstate;
                        menuItem = 0;

                        disableHeader(LV0Title);
                        disableList(LV1);

                        enableList(LV2VS);
                        enableHeader(LV1VS_Mode);

                        // Here the digits sit at Z 50, between Stage at -60 and Back at 175.
                        LV2Digit1.position = new Vector3(-30, 200, 50);
                        LV2Digit1.Enabled = true;
                        LV2Digit1.Visible = true;

                        LV2Digit2.position = new Vector3(30, 200, 50);
                        LV2Digit2.Enabled = true;
                        LV2Digit2.Visible = true;

                        getdigit1(((Game1)Game).levelMP);
                        getdigit2(((Game1)Game).levelMP);

                        LV2VS[0].position = new Vector3(0, 200, -60);
                        LV2VS[1].position = new Vector3(0, 200, 175);

                        PA_TLeft.scale = 1;
                        PA_TLeft.model = ((Game1)Game).modelDump.FE_VictoryR;

                        PA_TRight.scale = 1;
                        PA_TRight.model = ((Game1)Game).modelDump.FE_VictoryB;

                        PA_BLeft.scale = 1;
                        PA_BLeft.model = ((Game1)Game).modelDump.FE_VictoryR;

                        PA_BRight.scale = 1;
                        PA_BRight.model = ((Game1)Game).modelDump.FE_VictoryB;
                    }

                    Selected(LV2VS);
                    switch (menuItem)
                    {
                        case 0:
                            // The versus cap is levelMaxMP, which Boot sets to 3 in trial mode and
                            // Purchased raises to 12. Confirming on this row switches Game1.state
                            // to multiplayer play.
                            Levelselect(((Game1)Game).levelMaxMP, ref ((Game1)Game).levelMP);

                            if ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)))
                            {
                                ((Game1)Game).state = Game1.GameState.MPlayerIG;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");

                                disableHeader(LV1VS_Mode);
                                disableList(LV2VS);

                                //digit1
                                LV2Digit1.Enabled = false;
                                LV2Digit1.Visible = false;

                                //digit2
                                LV2Digit2.Enabled = false;
                                LV2Digit2.Visible = false;

                                menuItem = 0;
                                FEstate = FE_Substate.NoMenu;
                                FEoldState = FEstate;
                            }
                            break;
                        case 1:
                            if ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)))
                            {
                                // Going back from versus works like going back from mission setup:
                                // FEoldState still reads LV2VS, so the LV1 entry block runs next
                                // frame.
                                FEstate = FE_Substate.LV1;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");

                                disableHeader(LV1VS_Mode);
                                disableList(LV2VS);

                                //digit1
                                LV2Digit1.Enabled = false;
                                LV2Digit1.Visible = false; 

                                //digit2
                                LV2Digit2.Enabled = false;
                                LV2Digit2.Visible = false;

                                menuItem = 0;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case FE_Substate.LV2CS:
                    // Instructions entry. It shows Back and the header. The controls picture is
                    // outside LV2CS, so it is shown separately.
                    if (FEoldState != FE_Substate.LV2CS)
                    {
                        FEoldState = FEstate;
                        menuItem = 0;

                        enableList(LV2CS);
                        enableHeader(LV1Instructions);

                        // The controls picture is centred at the same point as the backdrop's
                        // centre piece.
                        LV2Controls.position = new Vector3(0, 200, 0);
                        LV2Controls.Enabled = true;
                        LV2Controls.Visible = true;

                        LV2CS[0].position = new Vector3(0, 200, 180);
                    }

                    Selected(LV2CS);

                    // Any confirm leaves this screen: with one item, menuItem is always 0, so this
                    // returns to LV1. The LV1 entry block then runs because FEoldState is LV2CS.
                    if ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)))
                    {
                        switch (menuItem)
                        {
                            case 0:
                                FEstate = FE_Substate.LV1;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                break;
                        }

                        disableHeader(LV1Instructions);
                        disableList(LV2CS);

                        LV2Controls.Enabled = false;
                        LV2Controls.Visible = false;

                        menuItem = 0;
                    }
                    break;
                case FE_Substate.LV3WS:
                    // Win overlay entry. It disables every entry in Game1.ComponentList but leaves
                    // them visible, so they stay frozen behind the Victory header and the
                    // Continue/Quit items.
                    if (FEoldState != FE_Substate.LV3WS)
                    {
                        FEoldState = FEstate;
                        menuItem = 0;

                        enableList(LV3WS);
                        enableHeader(LV3Victory);

                        LV3WS[0].position = new Vector3(0, 200, -100);
                        LV3WS[1].position = new Vector3(0, 200, 120);

                        // Only Enabled is cleared here. Continue and Quit below decide what
                        // happens to these components afterwards.
                        foreach (gameComponent g in ((Game1)Game).ComponentList)
                        {
                            g.Enabled = false;
                        }
                        
                        PA_Center.model = ((Game1)Game).modelDump.PA_Victory;
                       
                    }

                    Selected(LV3WS);
                    switch (menuItem)
                    {
                        case 0:
                            // On the LV3 overlays only a fresh A press confirms; Start, which the
                            // front-end screens accept, is ignored here. Continue switches
                            // Game1.state to single-player play and closes the overlay, without
                            // re-enabling ComponentList here.
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                ((Game1)Game).state = Game1.GameState.SPlayerIG;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");

                                disableHeader(LV3Victory);
                                disableList(LV3WS);
                                menuItem = 0;
                                FEstate = FE_Substate.NoMenu;
                                FEoldState = FEstate;
                            }
                            break;

                        case 1:
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                // Quit disables and hides each ComponentList entry and removes it
                                // from Game.Components. It then returns to the main menu with
                                // Game1.state set to Front_End, and since FEoldState is LV3WS, the
                                // LV1 entry block runs next frame.
                                foreach (gameComponent g in ((Game1)Game).ComponentList)
                                {
                                    g.Enabled = false;
                                    g.Visible = false;
                                    ((Game1)Game).Components.Remove(g);
                                }


                                disableHeader(LV3Victory);
                                disableList(LV3WS);
                                ((Game1)Game).state = Game1.GameState.Front_End;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                FEstate = FE_Substate.LV1;
                                menuItem = 0;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case FE_Substate.LV3DS:
                    // Defeat overlay entry. It freezes the ComponentList entries like the win
                    // overlay, then sets its own backdrop.
                    if (FEoldState != FE_Substate.LV3DS)
                    {
                        FEoldState = FEstate;
                        menuItem = 0;

                        enableList(LV3DS);
                        enableHeader(LV3Defeat);

                        LV3DS[0].position = new Vector3(0, 200, -100);
                        LV3DS[1].position = new Vector3(0, 200, 120);

                        foreach (gameComponent g in ((Game1)Game).ComponentList)
                        {
                            g.Enabled = false;
                        }

                        // The centre piece is enlarged to 1.8 here, and the bottom corners get
                        // FE_DefeatR and FE_DefeatB at scale 1.
                        PA_Center.model = ((Game1)Game).modelDump.FE_DefeatSP;
                        PA_Center.scale = 1.8f;

                        PA_BLeft.scale = 1;
                        PA_BLeft.model = ((Game1)Game).modelDump.FE_DefeatR;

                        PA_BRight.scale = 1;
                        PA_BRight.model = ((Game1)Game).modelDump.FE_DefeatB;
                    }

                    Selected(LV3DS);

                    switch (menuItem)
                    {
                        case 0:
                            // Retry, entry 0, switches Game1.state to single-player play and
                            // closes the overlay. Quit, entry 1, clears the components and returns
                            // to the main menu, the same way as on the win overlay.
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                ((Game1)Game).state = Game1.GameState.SPlayerIG;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");

                                disableHeader(LV3Defeat);
                                disableList(LV3DS);

                                menuItem = 0;
                                FEstate = FE_Substate.NoMenu;
                                FEoldState = FEstate;
                            }
                            break;

                        case 1:
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                foreach (gameComponent g in ((Game1)Game).ComponentList)
                                {
                                    g.Enabled = false;
                                    g.Visible = false;
                                    ((Game1)Game).Components.Remove(g);
                                }

                                disableHeader(LV3Defeat);
                                disableList(LV3DS);
                                ((Game1)Game).state = Game1.GameState.Front_End;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                FEstate = FE_Substate.LV1;
                                menuItem = 0;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case FE_Substate.LV31W:
                    // Player 1 result entry. It freezes ComponentList, shows the P1_Wins header
                    // with Retry and Back, and sets the backdrop to FE_VictoryR in the centre with
                    // FE_DefeatB in both bottom corners.
                    if (FEoldState != FE_Substate.LV31W)
                    {
                        FEoldState = FEstate;
                        menuItem = 0;
                        
                        enableList(LV31W);
                        enableHeader(LV3P1_Wins);


                        LV31W[0].position = new Vector3(0, 200, -100);
                        LV31W[1].position = new Vector3(0, 200, 120);

                        foreach (gameComponent g in ((Game1)Game).ComponentList)
                        {
                            g.Enabled = false;
                        }

                        // Draw renders only the centre and bottom corners on this screen, so the
                        // top corners are not set here.
                        PA_Center.model = ((Game1)Game).modelDump.FE_VictoryR;
                        PA_Center.scale = 1.8f;

                        PA_BLeft.scale = 1;
                        PA_BLeft.model = ((Game1)Game).modelDump.FE_DefeatB;

                        PA_BRight.scale = 1;
                        PA_BRight.model = ((Game1)Game).modelDump.FE_DefeatB;
                    }

                    Selected(LV31W);
                    switch (menuItem)
                    {
                        case 0:
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                ((Game1)Game).state = Game1.GameState.MPlayerIG;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");

                                disableHeader(LV3P1_Wins);
                                disableList(LV31W);

                                menuItem = 0;
                                FEstate = FE_Substate.NoMenu;
                                FEoldState = FEstate;
                            }
                            break;

                        case 1:
                            // Back returns to the versus setup rather than the main menu.
                            // FEoldState still reads LV31W, so the LV2VS entry block runs and
                            // shows Stage, Back and the digits again. The components are not
                            // removed on this path.
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                disableHeader(LV3P1_Wins);
                                disableList(LV31W);

                                ((Game1)Game).state = Game1.GameState.Front_End;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                FEstate = FE_Substate.LV2VS;
                                menuItem = 0;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case FE_Substate.LV32W:
                    if (FEoldState != FE_Substate.LV32W)
                    {
                        FEoldState = FEstate;
                        menuItem = 0;

                        enableList(LV32W);
                        enableHeader(LV3P2_Wins);


                        // LV31W and LV32W hold the same Retry and Back instances in the same
                        // order, so these lines place the items shown on this screen.
                        LV31W[0].position = new Vector3(0, 200, -100);
                        LV31W[1].position = new Vector3(0, 200, 120);

                        foreach (gameComponent g in ((Game1)Game).ComponentList)
                        {
                            g.Enabled = false;
                        }

                        PA_Center.model = ((Game1)Game).modelDump.FE_VictoryB;
                        PA_Center.scale = 1.8f;

                        PA_BLeft.scale = 1;
                        PA_BLeft.model = ((Game1)Game).modelDump.FE_DefeatR;

                        PA_BRight.scale = 1;
                        PA_BRight.model = ((Game1)Game).modelDump.FE_DefeatR;
                    }

                    Selected(LV32W);
                    switch (menuItem)
                    {
                        case 0:
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                ((Game1)Game).state = Game1.GameState.MPlayerIG;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");

                                disableHeader(LV3P2_Wins);
                                disableList(LV32W);

                                menuItem = 0;
                                FEstate = FE_Substate.NoMenu;
                                FEoldState = FEstate;
                            }
                            break;

                        case 1:
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                disableHeader(LV3P2_Wins);
                                disableList(LV32W);

                                ((Game1)Game).state = Game1.GameState.Front_End;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                FEstate = FE_Substate.LV2VS;
                                menuItem = 0;
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case FE_Substate.LV3PS:
                    // Pause entry. It uses LV1Mission_Mode as its header, places Continue and
                    // Quit, and disables every ComponentList entry.
                    if (FEoldState != FE_Substate.LV3PS)
                    {
                        FEoldState = FEstate;
                        menuItem = 0;

                        enableList(LV3PS);
                        enableHeader(LV1Mission_Mode);

                        LV3PS[0].position = new Vector3(0, 200, -60);
                        LV3PS[1].position = new Vector3(0, 200, 180);
                        foreach (gameComponent g in ((Game1)Game).ComponentList)
                        {
                            g.Enabled = false;
                        }
                    }

                    Selected(LV3PS);
                    switch (menuItem)
                    {
                        case 0:
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                // Continue re-enables every ComponentList entry. In single-player
                                // play without CoOp, player2b is then disabled again so it stays
                                // inactive.
                                foreach (gameComponent g in ((Game1)Game).ComponentList)
                                {
                                    g.Enabled = true;
                                }

                                // for when player 2 is missing
                                if (!((Game1)Game).CoOp && ((Game1)Game).state == Game1.GameState.SPlayerIG)
                                    ((Game1)Game).player2b.Enabled = false;

                                disableHeader(LV1Mission_Mode);
                                disableList(LV3PS);

                                menuItem = 0;
                                FEstate = FE_Substate.NoMenu;
                                FEoldState = FE_Substate.NoMenu;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                            }
                            break;

                        case 1:
                            if (FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)
                            {
                                ((Game1)Game).WallDestroy();
                                // Quit tears the game down: WallDestroy first, then each
                                // ComponentList entry is disabled, hidden, disposed and removed
                                // from Game.Components.
                                foreach (gameComponent g in ((Game1)Game).ComponentList)
                                {
                                    g.Enabled = false;
                                    g.Visible = false;
                                    g.Dispose();
                                    ((Game1)Game).Components.Remove(g);
                                }

                                // The first numMissiles missiles are marked dead, disabled and
                                // disposed, so none keeps running once the front end is back.
                                for (int i = 0; i < ((Game1)Game).numMissiles; i++)
                                {
                                    ((Game1)Game).missiles[i].alive = false;
                                    ((Game1)Game).missiles[i].Enabled = false;
                                    ((Game1)Game).missiles[i].Dispose();
                                }


                                disableHeader(LV1Mission_Mode);
                                disableList(LV3PS);
                                ((Game1)Game).state = Game1.GameState.Front_End;
                                ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                                // FEoldState still reads LV3PS, so the LV1 entry block runs next
                                // frame with Game1.state already set to Front_End.
                                FEstate = FE_Substate.LV1;
                                menuItem = 0;
                            }
                            break;
                        default:
                            break;
                    }
                    break;

                case FE_Substate.GameDone:
                    // Ending entry. It freezes ComponentList, builds a fresh firework and shows
                    // the FE_GameDone model at the centre.
                    if (FEoldState != FE_Substate.GameDone)
                    {
                        FEoldState = FEstate;
                        foreach (gameComponent g in ((Game1)Game).ComponentList)
                        {
                            g.Enabled = false;
                        }

                        // A new Explosion is built on every entry, and FWcounter starts at 0 so
                        // the first burst launches on the next frame.
                        firework = new Explosion(((Game1)Game), 30);
                        firework.Vmult = 4;
                        FWcounter = 0;
                        PA_Center.scale = 1;
                        PA_Center.model = ((Game1)Game).modelDump.FE_GameDone;
                    }

                    // A new burst launches only when the countdown is at 0 and the previous burst
                    // has died. Until then the countdown runs and the live burst keeps updating.
                    if (FWcounter == 0)
                    {
                        if (!firework.alive)
                        {
                            int whichFW;
                            // Next(1, 5) excludes its upper bound, so whichFW is 1 to 4, one value
                            // per trail model in the switch.
                            whichFW = ((Game1)Game).r.Next(1, 5);

                            switch (whichFW)
                            {
                                case 1:
                                    firework.model = ((Game1)Game).modelDump.TrailR;
                                    break;
                                case 2:
                                    firework.model = ((Game1)Game).modelDump.TrailB;
                                    break;
                                case 3:
                                    firework.model = ((Game1)Game).modelDump.TrailP;
                                    break;
                                case 4:
                                    firework.model = ((Game1)Game).modelDump.TrailE;
                                    break;
                            }
                            // The launch point is random within X -300 to 299 and Z -220 to 219.
                            // The next countdown is 10 to 39 frames.
                            firework.position.X = ((Game1)Game).r.Next(-300, 300);
                            firework.position.Z = ((Game1)Game).r.Next(-220, 220);
                            ((Game1)Game).audioComponent.PlayCue("Bullet_Hit");
                            
                            firework.alive = true;
                            FWcounter = ((Game1)Game).r.Next(10, 40);
                        }
                    }
                    else
                    {
                        // The rocket cue plays when the decremented countdown equals 15. For
                        // example, a countdown of 25 plays it 10 frames after launch, and the next
                        // launch comes 15 frames later if the burst is dead by then. A starting
                        // value of 15 or less skips the cue.
                        FWcounter--;
                        if (FWcounter == 15)
                            ((Game1)Game).audioComponent.PlayCue("Pfire_Rocket");
                    }
                    // Particles only advance while the burst is alive; Draw uses the same test to
                    // decide whether to render them.
                    if (firework.alive)
                    {
                        firework.particleUpdate();
                    }

                    // A confirm leaves for the credits. FEoldState becomes GameDone, so the
                    // Credits entry block runs next frame.
                    if ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)))
                    {
                        ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                        FEoldState = FEstate;
                        FEstate = FE_Substate.Credits;
                        LV1[0].flag = 1;
                    }
                    break;
                case FE_Substate.Credits:
                    if (FEoldState != FE_Substate.Credits)
                    {
                        // Credits entry only swaps the centre model to FE_Credits at scale 1; Draw
                        // shows just PA_Center for this screen.
                        FEoldState = FEstate;
                        PA_Center.scale = 1;
                        PA_Center.model = ((Game1)Game).modelDump.FE_Credits;
                    }
                    // A confirm returns to the main menu and sets Game1.state to Front_End, so
                    // Draw's front-end branch renders it.
                    if ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)))
                    {
                        ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                        FEoldState = FEstate;
                        ((Game1)Game).state = Game1.GameState.Front_End;
                        FEstate = FE_Substate.LV1;
                        LV1[0].flag = 1;
                    }
                    break;
                case FE_Substate.Advert:
                    // Advert entry shows FE_Advert at the centre. A confirm moves on to Market
                    // with FEoldState set to Advert, so Market's entry block runs.
                    if (FEoldState != FE_Substate.Advert)
                    {
                        FEoldState = FEstate;
                        PA_Center.scale = 1;
                        PA_Center.model = ((Game1)Game).modelDump.FE_Advert;
                    }
                    if ((FEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.Start == ButtonState.Released) || ((FEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Pressed && OldFEgamePadState[((Game1)Game).activePlayer].Buttons.A == ButtonState.Released)))
                    {
                        ((Game1)Game).audioComponent.PlayCue("FE_select_01");
                        FEoldState = FEstate;
                        FEstate = FE_Substate.Market;
                        LV1[0].flag = 1;
                    }
                    break;

                case FE_Substate.Market:
                    // Market entry keeps the advert model on screen and opens the marketplace
                    // once, on entry.
                    if (FEoldState != FE_Substate.Market)
                    {
                        FEoldState = FEstate;
                        PA_Center.scale = 1;
                        PA_Center.model = ((Game1)Game).modelDump.FE_Advert;

                        //open the marketplace if the guide is not visible
                        if (!Guide.IsVisible && ((Game1)Game).canPurchaseGame())
                        {
                            // The marketplace is opened for the player index that
                            // getPurchasingPlayerIndex returns, and only when the Guide is closed
                            // and canPurchaseGame returns true.
                            Guide.ShowMarketplace(((Game1)Game).getPurchasingPlayerIndex());
                        }
                    }

                    // The screen moves on as soon as the Guide is not visible. If the marketplace
                    // was not opened, that happens on the entry frame itself.
                    if (!Guide.IsVisible)
                    {
                        FEoldState = FEstate;
                        FEstate = FE_Substate.Purchased;
                        LV1[0].flag = 1;
                    }
                    break;
                case FE_Substate.Purchased:
                    // pdelay counts down every Purchased frame. After it drops below 1 the trial
                    // check runs on each frame spent here.
                    pdelay--;
                    if (pdelay < 1)
                    {
                        // If the game is no longer a trial, the caps rise to 12 versus and 50
                        // mission levels and the main menu opens. If it is still a trial after the
                        // marketplace, the game exits.
                        if (!Guide.IsTrialMode)
                        {
                            ((Game1)Game).levelMaxMP = 12;
                            ((Game1)Game).levelMaxSP = 50;
                            FEoldState = FEstate;
                            FEstate = FE_Substate.LV1;
                            LV1[0].flag = 1;
                        }
                        else
                        {
                            FEoldState = FEstate;
                            ((Game1)Game).Exit();
                        }
                    }
                    break;
            }

            // While the Guide is open the old states are not updated. The first edge check after
            // it closes is then made against the last state seen before it opened.
            if (!Guide.IsVisible)
            {
                Oldstickd = stickd;

                for (int i = 0; i < 4; i++)
                {
                    OldFEgamePadState[i] = FEgamePadState[i];
                }
            }
        }

        /// <summary>
        /// Flags the first item and shows every item at scale 0.7. The first call to Selected then
        /// drops the unflagged items to 0.5. Flags on the other items are not cleared here;
        /// disableList does that.
        /// </summary>
        private void enableList(List<gameComponent> list)
        {
            list[0].flag = 1;
            foreach (gameComponent g in list)
            {
                g.scale = 0.7f;
                g.Enabled = true;
                g.Visible = true;
            }
        }
        /// <summary>
        /// Also clears each flag, so a shared item leaving one screen carries no highlight into the
        /// next list it appears in.
        /// </summary>
        private void disableList(List<gameComponent> list)
        {
            foreach (gameComponent g in list)
            {
                g.flag = 0;
                g.Visible = false;
                g.Enabled = false;
            }
        }

        /// <summary>
        /// Headers go to the top row at Z -180, at a fixed scale of 0.5. Headers are not in the
        /// lists passed to Selected, so they never pulse.
        /// </summary>
        private void enableHeader(gameComponent title)
        {
            title.Enabled = true;
            title.Visible = true;
            title.position = new Vector3(0, 200, -180);
            title.scale = 0.5f;
        }
        /// <summary>
        /// Restores scale 1 when a header is hidden; enableHeader sets 0.5 again the next time it
        /// is shown.
        /// </summary>
        private void disableHeader(gameComponent title)
        {
            title.Enabled = false;
            title.Visible = false;
            title.scale = 1f;
        }
        //selected fade
        private void Selected(List<gameComponent> list)
        {
            // The flagged item pulses between 0.4 and 0.65, using its own counter as the
            // direction: 0 grows, 1 shrinks, 0.005 per frame. Example: starting from 0.7 after
            // enableList, it first snaps its counter to 1, then shrinks for about 60 frames to
            // 0.4. Every unflagged item is held at 0.5.
            foreach (gameComponent g in list)
            {
                if (g.flag == 1)
                {
                    if (g.counter == 0)
                    {
                        if (g.scale < 0.65)
                        {
                            g.scale += 0.005f;
                        }
                        else
                        {
                            g.counter = 1;
                        }
                    }
                    else if (g.counter == 1)
                    {
                        if (g.scale > 0.4)
                        {
                            g.scale -= 0.005f;
                        }
                        else
                        {
                            g.counter = 0;
                        }
                    }
                }
                else
                {
                    g.scale = 0.5f;
                }
            }

            // Up and down move menuItem only within the list bounds; at either end nothing changes
            // and no sound plays. All flags are cleared first, so exactly one item stays
            // highlighted.
            if ((stickd == stickD.stickUp && Oldstickd != stickD.stickUp && menuItem > 0))
            {
                menuItem--;
                foreach (gameComponent g in list)
                {
                    g.flag = 0;
                }
                list[menuItem].flag = 1;
                ((Game1)Game).audioComponent.PlayCue("FE_Move_01");
            }
            else if (stickd == stickD.stickDown && Oldstickd != stickD.stickDown && menuItem < list.Count - 1)
            {
                menuItem++;
                foreach (gameComponent g in list)
                {
                    g.flag = 0;
                }
                list[menuItem].flag = 1;
                ((Game1)Game).audioComponent.PlayCue("FE_Move_01");
            }
        }
        #region Levelselect
        private void Levelselect(int levelCap, ref int levelValue)
        {
            // Left and right step the level by one within 1 to levelCap. Because levelValue is
            // passed by ref, the Game1 field itself changes, and the digit models follow. Example:
            // with cap 9 and value 9, right is ignored and left gives 8, shown as digits 0 and 8.
            if (stickd == stickD.stickLeft && Oldstickd != stickD.stickLeft && levelValue > 1)
            {
                levelValue--;
                getdigit1(levelValue);
                getdigit2(levelValue);
                ((Game1)Game).audioComponent.PlayCue("FE_Move_01");
            }
            else if (stickd == stickD.stickRight && Oldstickd != stickD.stickRight && levelValue < levelCap)
            {
                levelValue++;
                getdigit1(levelValue);
                getdigit2(levelValue);
                ((Game1)Game).audioComponent.PlayCue("FE_Move_01");
            }
        }
        #endregion
        #region digitselect

        /// <summary>
        /// This is not a random method.
        /// This method will assign the 'first' digit to the XNA model "FE_xR".
        /// 
        /// This method is required in order to determine
        /// which pre-made digit model is required
        /// for presentation.
        /// 
        /// For example, a int 10 would need 'FE_1R' for the first digit.
        /// And 'FE_0R' for the second digit.
        /// 
        /// </summary>
        /// <param name="levelV">an integer</param>
        private void getdigit1(int levelV)
        {
            // (levelV / 10) % 10 gives the tens digit: 37 gives 3, and 105 gives 0 because the
            // hundreds are dropped. A negative value such as -17 gives -1, which falls to the
            // default case and keeps the previous model.
            switch ((levelV / 10) % 10)
            {
                case 0: //0r
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_0R;
                    break;
                case 1: //1r
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_1R;
                    break;
                case 2:
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_2R;
                    break;
                case 3:
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_3R;
                    break;
                case 4:
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_4R;
                    break;
                case 5://5r
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_5R;
                    break;
                case 6:
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_6R;
                    break;
                case 7:
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_7R;
                    break;
                case 8:
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_8R;
                    break;
                case 9://9r
                    LV2Digit1.model = ((Game1)Game).modelDump.FE_9R;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// This is not a random method.
        /// This method will assign the 'second' digit to the XNA model "FE_xR".
        /// 
        /// </summary>
        /// <param name="levelV">an integer</param>
        private void getdigit2(int levelV)
        {
            // levelV % 10 gives the ones digit, so 37 gives 7. A negative remainder falls to the
            // default case and leaves the model unchanged.
            switch (levelV % 10)
            {
                case 0:
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_0R;
                    break;
                case 1:
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_1R;
                    break;
                case 2:
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_2R;
                    break;
                case 3:
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_3R;
                    break;
                case 4:
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_4R;
                    break;
                case 5://5r
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_5R;
                    break;
                case 6:
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_6R;
                    break;
                case 7:
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_7R;
                    break;
                case 8:
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_8R;
                    break;
                case 9://9r
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_9R;
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Opaque red, used for the level names drawn on both setup screens.
        /// </summary>
        public Color textCol = new Color(255, 0, 0, 255);
        /// <summary>
        /// Boot and the setup and instructions screens are drawn only while Game1.state is
        /// Front_End. The pause, result, ending, credits and advert branches are checked whatever
        /// Game1.state is, so they can draw over gameplay. Market and Purchased have no branch
        /// here.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            #region FrontEnd2
            if(((Game1)Game).state == Game1.GameState.Front_End)
            {
                if (FEstate == FE_Substate.Boot)
                {
                    // During boot the two bottom backdrop pieces are drawn once counter passes 60.
                    // The boot items are drawn only while visible.
                    if (counter > 60)
                    {
                        ((Game1)Game).DrawGameComponentFE(PA_BLeft);
                        ((Game1)Game).DrawGameComponentFE(PA_BRight);
                    }
                    foreach (gameComponent g in LV0)
                    {
                        if (g.Visible)
                        {
                            ((Game1)Game).DrawGameComponentFE(g);
                        }
                    }
                }

                if (FEstate == FE_Substate.LV1)
                {
                    ((Game1)Game).DrawGameComponentFE(PA_TLeft);
                    ((Game1)Game).DrawGameComponentFE(PA_TRight);
                    ((Game1)Game).DrawGameComponentFE(PA_BLeft);
                    ((Game1)Game).DrawGameComponentFE(PA_BRight);

                    if (LV0Title.Visible)
                    {
                        ((Game1)Game).DrawGameComponentFE(LV0Title);
                    }
                    foreach (gameComponent g in LV1)
                    {
                        if (g.Visible)
                        {
                            ((Game1)Game).DrawGameComponentFE(g);
                        }
                    }
                }

                if (FEstate == FE_Substate.LV2MM)
                {
                    // textposSP is projected through the camera to screen space, then shifted left
                    // by half the measured text width to centre the name. Example: a projected X
                    // of 640 and a width of 180 put the text at 550. LevelNmsSP is indexed by
                    // level minus 1, so level 1 reads entry 0.
                    screenPos3D = ((Game1)Game).graphics.GraphicsDevice.Viewport.Project(textposSP, ((Game1)Game).camera.projection, ((Game1)Game).camera.view, Matrix.Identity);
                    // MeasureString returns width and height; only the width (X) is used for
                    // centring.
                    MoveAdjust2D = ((Game1)Game).font.MeasureString(((Game1)Game).LevelNmsSP[((Game1)Game).level - 1]);

                    ((Game1)Game).DrawString(((Game1)Game).LevelNmsSP[((Game1)Game).level - 1], textCol, screenPos3D.X - MoveAdjust2D.X / 2, screenPos3D.Y);
                    ((Game1)Game).DrawGameComponentFE(PA_TLeft);
                    ((Game1)Game).DrawGameComponentFE(PA_TRight);
                    ((Game1)Game).DrawGameComponentFE(PA_BLeft);
                    ((Game1)Game).DrawGameComponentFE(PA_BRight);

                    if (LV1Mission_Mode.Visible)
                    {
                        ((Game1)Game).DrawGameComponentFE(LV1Mission_Mode);
                    }

                    foreach (gameComponent g in LV2MM)
                    {
                        if (g.Visible)
                        {
                            ((Game1)Game).DrawGameComponentFE(g);
                        }
                    }
                }

                if (FEstate == FE_Substate.LV2VS)
                {
                    // The versus name uses textposMP and levelMP in the same way. This screen
                    // draws only the top-left and bottom-right backdrop pieces.
                    screenPos3D = ((Game1)Game).graphics.GraphicsDevice.Viewport.Project(textposMP, ((Game1)Game).camera.projection, ((Game1)Game).camera.view, Matrix.Identity);
                    MoveAdjust2D = ((Game1)Game).font.MeasureString(((Game1)Game).LevelNmsMP[((Game1)Game).levelMP - 1]);


                    ((Game1)Game).DrawGameComponentFE(PA_TLeft);
                    ((Game1)Game).DrawGameComponentFE(PA_BRight);

                    ((Game1)Game).DrawString(((Game1)Game).LevelNmsMP[((Game1)Game).levelMP - 1], textCol, screenPos3D.X - MoveAdjust2D.X / 2, screenPos3D.Y);

                    if (LV1VS_Mode.Visible)
                    {
                        ((Game1)Game).DrawGameComponentFE(LV1VS_Mode);
                    }

                    foreach (gameComponent g in LV2VS)
                    {
                        if (g.Visible)
                        {
                            ((Game1)Game).DrawGameComponentFE(g);
                        }
                    }
                }
                // These draws are outside any FEstate test. The instructions items, controls
                // picture and digits are drawn on any front-end screen where they are visible, so
                // their Visible flags alone decide.
                foreach (gameComponent g in LV2CS)
                {
                    if (LV1Instructions.Visible)
                    {
                        ((Game1)Game).DrawGameComponentFE(LV1Instructions);
                    }
                    if (g.Visible)
                    {
                        ((Game1)Game).DrawGameComponentFE(g);
                    }
                }
                if (LV2Controls.Visible)
                {
                    ((Game1)Game).DrawGameComponentFE(LV2Controls);
                }

                if (LV2Digit1.Visible)
                {
                    ((Game1)Game).DrawGameComponentFE(LV2Digit1);
                }
                if (LV2Digit2.Visible)
                {
                    ((Game1)Game).DrawGameComponentFE(LV2Digit2);
                }

            }
            #endregion
            #region PauseSystem
            // The pause overlay draws only its list items, regardless of Game1.state.
            if (FEstate == FE_Substate.LV3PS)
            {
                foreach (gameComponent g in LV3PS)
                {
                    if (g.Visible && FEstate == FE_Substate.LV3PS)
                    {
                        ((Game1)Game).DrawGameComponentFE(g);
                    }
                }
            }
            #endregion
            #region WinSys
            // The win overlay draws the centre backdrop, the Victory header if visible, then its
            // items.
            if (FEstate == FE_Substate.LV3WS)
            {
                ((Game1)Game).DrawGameComponentFE(PA_Center);

                if (LV3Victory.Visible)
                {
                    ((Game1)Game).DrawGameComponentFE(LV3Victory);
                }
                foreach (gameComponent g in LV3WS)
                {
                    if (g.Visible)
                    {
                        ((Game1)Game).DrawGameComponentFE(g);
                    }
                }
            }
            #endregion
            #region DefSys
            // Defeat and both versus result screens draw the centre and bottom corner pieces,
            // their header, then their items.
            if (FEstate == FE_Substate.LV3DS)
            {
                ((Game1)Game).DrawGameComponentFE(PA_Center);
                ((Game1)Game).DrawGameComponentFE(PA_BLeft);
                ((Game1)Game).DrawGameComponentFE(PA_BRight);

                if (LV3Defeat.Visible)
                {
                    ((Game1)Game).DrawGameComponentFE(LV3Defeat);
                }
                foreach (gameComponent g in LV3DS)
                {
                    if (g.Visible)
                    {
                        ((Game1)Game).DrawGameComponentFE(g);
                    }
                }
            }
            #endregion
            #region WinP1
            if(FEstate == FE_Substate.LV31W)
            {
                ((Game1)Game).DrawGameComponentFE(PA_Center);
                ((Game1)Game).DrawGameComponentFE(PA_BLeft);
                ((Game1)Game).DrawGameComponentFE(PA_BRight);

                if (LV3P1_Wins.Visible)
                {
                    ((Game1)Game).DrawGameComponentFE(LV3P1_Wins);
                }
                foreach (gameComponent g in LV31W)
                {
                    if (g.Visible)
                    {
                        ((Game1)Game).DrawGameComponentFE(g);
                    }
                }
            }
            #endregion
            #region WinP2
            if (FEstate == FE_Substate.LV32W)
            {
                ((Game1)Game).DrawGameComponentFE(PA_Center);
                ((Game1)Game).DrawGameComponentFE(PA_BLeft);
                ((Game1)Game).DrawGameComponentFE(PA_BRight);

                if (LV3P2_Wins.Visible)
                {
                    ((Game1)Game).DrawGameComponentFE(LV3P2_Wins);
                }
                foreach (gameComponent g in LV32W)
                {
                    if (g.Visible)
                    {
                        ((Game1)Game).DrawGameComponentFE(g);
                    }
                }
            }
            #endregion


            if(FEstate == FE_Substate.GameDone)
            {
                ((Game1)Game).DrawGameComponentFE(PA_Center);
                // Live particles are drawn with the depth buffer off so they draw over the scene
                // without being hidden by it, and the buffer is switched back on afterwards.
                if (firework.alive)
                {
                    ((Game1)Game).graphics.GraphicsDevice.RenderState.DepthBufferEnable = false;
                    for (int i = 0; i < firework.NumParticles; i++)
                    {
                        if (firework.particle[i].alive)
                        {
                            // firework.position is overwritten with each live particle's position
                            // before DrawExplosion receives that particle and the explosion.
                            firework.position = firework.particle[i].position;
                            ((Game1)Game).DrawExplosion(ref firework.particle[i], firework);
                        }
                    }
                    ((Game1)Game).graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
                }
            }
            // Credits and Advert draw only the centre piece, whose model their entry blocks set.
            if (FEstate == FE_Substate.Credits)
            {
                ((Game1)Game).DrawGameComponentFE(PA_Center);
            }
            if (FEstate == FE_Substate.Advert)
            {
                ((Game1)Game).DrawGameComponentFE(PA_Center);
            }
        }
    }
}
