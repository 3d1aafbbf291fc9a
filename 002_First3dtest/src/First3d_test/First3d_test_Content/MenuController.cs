/*
 * Runs the game's front-end menus as a state machine driven by the first gamepad's left stick and
 * its A and Start buttons. The constructor builds every menu element as a gameComponent, registers
 * it in the game's Components, groups the elements into one list per screen and hides everything
 * except the boot logo. Each Update reads the pad once, turns a fresh left-stick push past 0.75
 * into one direction, and then runs the branch for FEstate. That branch does one-time setup
 * whenever FEoldState differs from it, animates the highlighted entry through Selected and acts on
 * a fresh press. Draw renders only the elements that belong to the current substate, through
 * Game1.DrawGameComponent. This class never enters the LV3 substates itself; they begin when the
 * public FEstate is set to one of them.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace First3d_test
{
    /// <summary>
    /// The class derives from gameComponent, so the unqualified counter used by the Boot branch and
    /// by Draw is its own inherited field. Each menu element uses that same field for its pulse
    /// direction.
    /// </summary>
    public class MenuController : gameComponent
    {
        /// <summary>
        /// stickd holds this frame's single stick direction; Oldstickd holds last frame's value and
        /// is copied at the very end of Update. Both start neutral, so the first push on the first
        /// frame still counts as new.
        /// </summary>
        stickD stickd = MenuController.stickD.stickNeutral;
        stickD Oldstickd = MenuController.stickD.stickNeutral;
        /// <summary>
        /// The current and previous pad snapshots. Every button check needs Pressed now and
        /// Released before, so one physical press triggers one action even while the button is held
        /// across frames.
        /// </summary>
        GamePadState FEgamePadState;
        GamePadState OldFEgamePadState;
        /// <summary>
        /// Index of the highlighted entry in the list of the active screen. Selected keeps it
        /// within 0..Count-1 of the list it is given, and each screen's setup resets it to 0.
        /// </summary>
        int menuItem;

        //Menu 0: Title Screen
        gameComponent LV0RadiationBurnLogo;
        gameComponent LV0Title;
        gameComponent LV0Press_Start;

        //Menu 1: Main Menu
        gameComponent LV1Mission_Mode;
        gameComponent LV1VS_Mode;
        gameComponent LV1Instructions;
        gameComponent LV1Quit;

        //Menu 2: Lv select + stage select shared components
        gameComponent LV2Stage;
        /// <summary>
        /// The two digit elements show the selected level: Digit1 shows the tens digit and Digit2
        /// the units digit. They start with the 0 and 1 models, and getdigit1 and getdigit2 replace
        /// those models whenever a stage screen opens or the level changes.
        /// </summary>
        gameComponent LV2Digit1;
        gameComponent LV2Digit2;
        /// <summary>
        /// LV2Back is one object that sits in the LV2MM, LV2VS, LV2CS, LV31W and LV32W lists.
        /// Hiding or enabling any of those lists also hides or enables this element.
        /// </summary>
        gameComponent LV2Back;

        //Menu 3: Post stage state components
        gameComponent LV3P1_Wins;
        gameComponent LV3P2_Wins;
        gameComponent LV3Continue;
        /// <summary>
        /// LV3Retry is shared by the LV3DS, LV31W and LV32W lists, and LV3Continue by LV3PS and
        /// LV3WS. State set on it through one screen is what the next screen that uses it starts
        /// with.
        /// </summary>
        gameComponent LV3Retry;
        
        //Menu 3: Win state component
        gameComponent LV3Victory;
        
        //Menu 3: Died state component
        gameComponent LV3Defeat;
        
        //Background decoration components
        gameComponent PA_Center;
        /// <summary>
        /// Decoration elements that swap models and scales per screen. Draw shows only some of
        /// them, and which ones depends on the substate.
        /// </summary>
        gameComponent PA_TLeft;
        gameComponent PA_TRight;
        gameComponent PA_BLeft;
        gameComponent PA_BRight;

        //Menu 2: comps of controls
        gameComponent LV2Controls;

        //Lists for Lv and State selection
        List<gameComponent> LV0;
        /// <summary>
        /// Each list holds the selectable entries of one screen, in top-to-bottom order. Selected
        /// walks them by index, so list order decides which entry Up and Down reach. Several lists
        /// hold the same objects.
        /// </summary>
        List<gameComponent> LV1;
        List<gameComponent> LV2MM;
        List<gameComponent> LV2VS;
        List<gameComponent> LV2CS;
        List<gameComponent> LV3PS;
        List<gameComponent> LV3WS;
        List<gameComponent> LV3DS;
        List<gameComponent> LV31W;
        List<gameComponent> LV32W;

        /// <summary>
        /// FEstate is the screen that Update runs this frame. FEoldState is the screen whose setup
        /// has already run. A branch runs its setup block when the two differ and then copies
        /// FEstate into FEoldState. Transitions usually change only FEstate, so the next frame's
        /// branch sees the mismatch and sets itself up. Leaving to NoMenu sets both values, so
        /// nothing is pending.
        /// </summary>
        public FE_Substate FEstate = FE_Substate.Boot;
        public FE_Substate FEoldState = FE_Substate.Boot;

        /// <summary>
        /// NoMenu has no case in Update and no branch in Draw, so while it is active this class
        /// only tracks input and draws nothing. Boot is the start-up screen with the delayed title
        /// and the Press Start prompt.
        /// </summary>
        public enum FE_Substate
        {
            NoMenu,
            Boot,
            LV1,  //mm,vs,instructions,quit
            LV2MM, //stage + back
            LV2VS, //stage + back
            LV2CS, //back
            LV3PS, //continue + quit
            LV3WS, //continue + quit
            LV3DS, //retry + quit
            LV31W, //retry + back
            LV32W //retry + back
        }

        /// <summary>
        /// Stick direction after edge detection. stickNeutral means no new push this frame, even
        /// while the stick is still held past the threshold.
        /// </summary>
        enum stickD
        {
            stickUp,
            stickNeutral,
            stickDown,
            stickLeft,
            stickRight
        }

        /// <summary>
        /// Creates, registers and groups every menu element, then leaves only the boot logo enabled
        /// and visible. It casts Game to Game1 because the models come from Game1's modelDump, so
        /// the component must be built with a Game1 instance.
        /// </summary>
        public MenuController(Game game)
            : base(game)
        {
            // All lists exist before any element is created, because the elements are added to the
            // lists as they are built.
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
            Game1 gameReference = (Game1)Game;

            // Each element is added to Game.Components and is also kept in a field here, so the
            // XNA component loop and this class's own Draw both reach the same object.
            Game.Components.Add(LV0RadiationBurnLogo = new gameComponent(gameReference));
            LV0.Add(LV0RadiationBurnLogo);
            LV0RadiationBurnLogo.model=gameReference.modelDump.FE_Radiation_Burn;

            Game.Components.Add(LV0Title = new gameComponent(gameReference));
            LV0.Add(LV0Title);
            LV0Title.model=gameReference.modelDump.FE_Title;

            Game.Components.Add(LV0Press_Start = new gameComponent(gameReference));
            LV0.Add(LV0Press_Start);
            LV0Press_Start.model = gameReference.modelDump.FE_Press_Start;

            // Only the logo shows at start. The Boot branch of Update swaps in the title and the
            // prompt after its frame count is reached.
            LV0RadiationBurnLogo.Enabled = true;
            LV0RadiationBurnLogo.Visible = true;
            LV0Title.Enabled = false;
            LV0Title.Visible = false;
            LV0Press_Start.Enabled = false; ;
            LV0Press_Start.Visible = false;

            Game.Components.Add(LV1Mission_Mode = new gameComponent(gameReference));
            LV1.Add(LV1Mission_Mode);
            LV1Mission_Mode.model=gameReference.modelDump.FE_Mission_Mode;

            Game.Components.Add(LV1VS_Mode = new gameComponent(gameReference));
            LV1.Add(LV1VS_Mode);
            LV1VS_Mode.model = gameReference.modelDump.FE_VS_Mode;

            Game.Components.Add(LV1Instructions = new gameComponent(gameReference));
            LV1.Add(LV1Instructions);
            LV1Instructions.model = gameReference.modelDump.FE_Instructions;

            Game.Components.Add(LV1Quit = new gameComponent(gameReference));
            LV1.Add(LV1Quit);
            LV1Quit.model=gameReference.modelDump.FE_Quit;

            // The level-2 elements are created first and put into their lists afterwards, because
            // LV2Stage and LV2Back are reused by several lists.
            Game.Components.Add(LV2Back = new gameComponent(gameReference));
            LV2Back.model=gameReference.modelDump.FE_Back;

            Game.Components.Add(LV2Stage = new gameComponent(gameReference));
            LV2Stage.model=gameReference.modelDump.FE_Stage;

            Game.Components.Add(LV2Digit1 = new gameComponent(gameReference));
            LV2Digit1.model=gameReference.modelDump.FE_0R;

            Game.Components.Add(LV2Digit2 = new gameComponent(gameReference));
            LV2Digit2.model=gameReference.modelDump.FE_1R;

            // The digits are hidden until a stage-select screen opens. Draw tests their Visible
            // flag whenever the game is in Front_End, not per substate.
            LV2Digit1.Enabled = false;
            LV2Digit2.Enabled = false;
            LV2Digit1.Visible = false;
            LV2Digit2.Visible = false;

            LV2MM.Add(LV2Stage);
            LV2MM.Add(LV2Back);

            LV2VS.Add(LV2Stage);
            LV2VS.Add(LV2Back);

            LV2CS.Add(LV2Back);

            Game.Components.Add(LV2Controls = new gameComponent(gameReference));
            LV2Controls.model = gameReference.modelDump.FE_Controls;
            LV2Controls.Enabled = false;
            LV2Controls.Visible = false;
            // The controls picture is scaled to 0.75 here. enableList and disableList never touch
            // it, so this scale stays for the life of the component.
            LV2Controls.scale = .75f;

            Game.Components.Add(LV3Continue = new gameComponent(gameReference));
            LV3Continue.model = gameReference.modelDump.FE_Continue;
            LV3PS.Add(LV3Continue);

            // The Quit entry of the main menu is reused as the second entry of the pause, win and
            // defeat screens, so LV1Quit sits in four lists.
            LV3PS.Add(LV1Quit);

            Game.Components.Add(LV3Victory = new gameComponent(gameReference));
            LV3Victory.model=gameReference.modelDump.FE_Victory;

            LV3WS.Add(LV3Continue);
            LV3WS.Add(LV1Quit);

            Game.Components.Add(LV3Defeat = new gameComponent(gameReference));
            LV3Defeat.model=gameReference.modelDump.FE_Defeat;

            Game.Components.Add(LV3Retry = new gameComponent(gameReference));
            LV3Retry.model=gameReference.modelDump.FE_Retry;

            LV3DS.Add(LV3Retry);
            LV3DS.Add(LV1Quit);

            LV31W.Add(LV3Retry);
            LV31W.Add(LV2Back);

            Game.Components.Add(LV3P1_Wins = new gameComponent(gameReference));
            LV3P1_Wins.model=gameReference.modelDump.FE_P1_Wins;

            Game.Components.Add(LV3P2_Wins= new gameComponent(gameReference));
            LV3P2_Wins.model=gameReference.modelDump.FE_P2_Wins;

            LV32W.Add(LV3Retry);
            LV32W.Add(LV2Back);
            
            Game.Components.Add(PA_Center=new gameComponent(gameReference));
            Game.Components.Add(PA_TLeft=new gameComponent(gameReference));
            Game.Components.Add(PA_TRight = new gameComponent(gameReference));
            Game.Components.Add(PA_BLeft = new gameComponent(gameReference));
            Game.Components.Add(PA_BRight = new gameComponent(gameReference));

            // Every menu element is placed at y 200 and laid out along x and z. A larger z places
            // an entry lower in its list's order.
            PA_Center.position = new Vector3(0f, 200f, 0f);
            PA_TLeft.position = new Vector3(-250f, 200f, -150f);
            PA_TRight.position = new Vector3(250f, 200f, -150f);
            PA_BLeft.position = new Vector3(-250f, 200f, 150f);
            PA_BRight.position = new Vector3(250f, 200f, 150f);

            // disableList also sets every flag to 0, so all lists start with nothing highlighted
            // and all of these elements are hidden and inactive.
            disableList(LV1);
            disableList(LV2MM);
            disableList(LV2VS);
            disableList(LV2CS);
            disableList(LV3PS);
            disableList(LV3WS);
            disableList(LV3DS);
            disableList(LV31W);
            disableList(LV32W);

            // Marks Mission Mode as highlighted after the loop above has cleared all flags; this
            // must come after disableList(LV1) or the flag would be wiped.
            LV1[0].flag = 1;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Runs once per frame. It derives the stick edge, runs only the branch for FEstate, and
        /// then stores this frame's stick and pad values as the previous ones. Input detection for
        /// the next frame depends on that final copy.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            Game1 gameReference = (Game1)Game;
            // The pad is read once per frame, and every branch below uses this same snapshot.
            FEgamePadState = GamePad.GetState(PlayerIndex.One);
            // Reset to neutral every frame, so a direction lasts one frame only, on the frame the
            // stick first crosses the threshold.
            stickd = MenuController.stickD.stickNeutral;
            // A direction counts only when the axis goes past ±0.75 this frame and was inside that
            // bound last frame. For example, Y moving from 0.5 to 0.9 gives stickUp once, while
            // holding 0.9 gives nothing until the stick returns. The else-if chain picks one
            // direction per frame in the order Up, Down, Right, Left, so a diagonal flick
            // registers only its first match.
            if (FEgamePadState.ThumbSticks.Left.Y > .75f && OldFEgamePadState.ThumbSticks.Left.Y < .75f)
            {
                stickd = MenuController.stickD.stickUp;
            }
            else
                if (FEgamePadState.ThumbSticks.Left.Y < -.75f && OldFEgamePadState.ThumbSticks.Left.Y > -.75f)
                {
                    stickd = MenuController.stickD.stickDown;
                }
            else
                    if (FEgamePadState.ThumbSticks.Left.X > .75f && OldFEgamePadState.ThumbSticks.Left.X < .75f)
                    {
                        stickd = MenuController.stickD.stickRight;
                    }
                else
                        if (FEgamePadState.ThumbSticks.Left.X < -.75f && OldFEgamePadState.ThumbSticks.Left.X > -.75f)
                        {
                            stickd = MenuController.stickD.stickLeft;
                        }
            // Each case handles a single screen. Most cases start with a setup block guarded by
            // FEoldState, then run selection, then check for a fresh A press, or A or Start on the
            // front-end screens.
            switch (FEstate)
            {
                ///Boot State///
                case MenuController.FE_Substate.Boot:
                // The inherited counter rises by one per frame until it reaches 61. After 61
                // frames in Boot the title replaces the logo.
                if (counter < 61)
                {
                    counter++;
                }
                // Because counter stops at 61, this test stays true on every later Boot frame. The
                // swap, positions and decoration models are reapplied each frame, and the prompt
                // pulse and the Start check run from then on.
                if (counter > 60 && counter < 62)
                {
                    LV0RadiationBurnLogo.Visible = false;
                    LV0RadiationBurnLogo.Enabled = false;
                    LV0Title.Visible = true;
                    LV0Title.Enabled = true;
                    LV0Press_Start.Visible = true;
                    LV0Press_Start.Enabled = true;
                    LV0Title.position = new Vector3(0f, 200f, -100f);
                    LV0Press_Start.position = new Vector3(0f, 200f, 100f);
                    PA_BLeft.scale = 1.8f;
                    PA_BLeft.model=gameReference.modelDump.FE_VictoryR;
                    PA_BRight.scale = 1.8f;
                    PA_BRight.model = gameReference.modelDump.FE_VictoryB;
                    // The prompt's own counter holds its pulse direction: 0 grows the scale by
                    // 0.005 per frame until it reaches 0.7, and 1 shrinks it until it reaches 0.4.
                    // A full sweep from 0.4 to 0.7 takes 60 frames.
                    if (LV0Press_Start.counter == 0)
                    {
                        if (LV0Press_Start.scale < .7)
                        {
                            LV0Press_Start.scale += .005f;
                        }
                        else
                        {
                            LV0Press_Start.counter = 1;
                        }
                    }
                    else
                        if (LV0Press_Start.counter == 1)
                        {
                            if (LV0Press_Start.scale > .4)
                            {
                                LV0Press_Start.scale -= .005f;
                            }
                            else
                            {
                                LV0Press_Start.counter = 0;
                            }
                        }
                    // Start or A, each counted only on the frame it goes from Released to Pressed.
                    // The press is ignored during the first 61 frames because this test sits
                    // inside the counter block.
                    if ((FEgamePadState.Buttons.Start == ButtonState.Pressed && OldFEgamePadState.Buttons.Start == ButtonState.Released) || (FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        // Starts the mission level selector at the furthest level reached so far.
                        gameReference.level = gameReference.levelProgress;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        disableList(LV0);
                        // FEoldState keeps Boot while FEstate becomes LV1, so next frame the LV1
                        // branch sees a mismatch and runs its setup.
                        FEoldState = FEstate;
                        FEstate = MenuController.FE_Substate.LV1;
                        LV1[0].flag = 1;
                    }
                }
                break;

                ///Lv1: Main Menu///
                case MenuController.FE_Substate.LV1:
                // Runs once per entry into the main menu, whether the menu is entered from Boot,
                // from a Back entry, or from a Quit on a result or pause screen. Those transitions
                // all leave FEoldState different from LV1.
                if (FEoldState != MenuController.FE_Substate.LV1)
                {
                    FEoldState = FEstate;
                    menuItem = 0;
                    enableList(LV1);
                    enableHeader(LV0Title);
                    // The four entries are spaced 80 units apart along z, from -60 to 180.
                    // Selected's up and down order follows the list order, which matches this
                    // spacing.
                    LV1[0].position = new Vector3(0f, 200f, -60f);
                    LV1[1].position = new Vector3(0f, 200f, 20f);
                    LV1[2].position = new Vector3(0f, 200f, 100f);
                    LV1[3].position = new Vector3(0f, 200f, 180f);
                    foreach (gameComponent temp in LV1)
                    {
                        temp.flag = 0;
                    }
                    LV1[0].flag = 1;
                    PA_TLeft.scale = 1f;
                    PA_TLeft.model=gameReference.modelDump.FE_VictoryR;
                    PA_TRight.scale = 1f;
                    PA_TRight.model = gameReference.modelDump.FE_VictoryB;
                    PA_BLeft.scale = 1f;
                    PA_BLeft.model = gameReference.modelDump.FE_VictoryR;
                    PA_BRight.scale = 1f;
                    PA_BRight.model = gameReference.modelDump.FE_DefeatSP;
                }
                // Selected must run before the press check so that menuItem already reflects any
                // stick move made this frame.
                Selected(LV1);
                if ((FEgamePadState.Buttons.Start == ButtonState.Pressed && OldFEgamePadState.Buttons.Start == ButtonState.Released) || (FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                {
                    // menuItem picks the target screen. The new screen sets itself up next frame
                    // because FEoldState is still LV1.
                    switch (menuItem)
                    {
                        ///mm///
                        case 0:
                        FEstate = MenuController.FE_Substate.LV2MM;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        break;

                        ///vs///
                        case 1:
                        FEstate = MenuController.FE_Substate.LV2VS;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        break;
                        // The third entry leads to the controls screen (LV2CS).
                        case 2:
                        FEstate = MenuController.FE_Substate.LV2CS;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        break;
                        //quit
                        case 3:
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        // In trial mode the marketplace is shown for player one before Exit is
                        // called.
                        if (Guide.IsTrialMode)
                        {
                            Guide.ShowMarketplace(PlayerIndex.One);
                        }
                        gameReference.Exit();
                        break;
                    }
                    // This runs after every confirmed choice, so the main menu and its header are
                    // hidden no matter which entry was chosen.
                    menuItem = 0;
                    disableHeader(LV0Title);
                    disableList(LV1);
                }
                break;

                ///Lv2: MM///
                case MenuController.FE_Substate.LV2MM:
                // The stage screen reuses the main-menu header element as its title and places the
                // level digits between Stage and Back.
                if (FEoldState != MenuController.FE_Substate.LV2MM)
                {
                    FEoldState = FEstate;
                    menuItem = 0;
                    disableHeader(LV0Title);
                    disableList(LV1);
                    enableList(LV2MM);
                    enableHeader(LV1Mission_Mode);
                    // The tens digit sits at x -30 and the units digit at x 30, so together they
                    // read as a two-digit number.
                    LV2Digit1.position = new Vector3(-30f, 200f, 50f);
                    LV2Digit1.Enabled = true;
                    LV2Digit1.Visible = true;
                    LV2Digit2.position = new Vector3(30f, 200f, 50f);
                    LV2Digit2.Enabled = true;
                    LV2Digit2.Visible = true;
                    // The digits show the current mission level, which the title screen set to
                    // levelProgress.
                    getdigit1(gameReference.level);
                    getdigit2(gameReference.level);
                    LV2MM[0].position = new Vector3(0f, 200f, -60f);
                    LV2MM[1].position = new Vector3(0f, 200f, 160f);
                    PA_TLeft.scale = 1f;
                    PA_TLeft.model=gameReference.modelDump.FE_VictoryR;
                    PA_TRight.scale = 1f;
                    PA_TRight.model = gameReference.modelDump.FE_DefeatSP;
                    PA_BLeft.scale = 1f;
                    PA_BLeft.model = gameReference.modelDump.FE_VictoryB;
                    PA_BRight.scale = 1f;
                    PA_BRight.model = gameReference.modelDump.FE_DefeatSP;
                }
                Selected(LV2MM);
                // With Stage highlighted, left and right change the level; with Back highlighted,
                // only the press is handled.
                switch (menuItem)
                {
                    //lv select
                    case 0:
                    // The level is passed by ref, so each step writes gameReference.level directly
                    // and limits it to between 1 and levelProgress.
                    Levelselect(gameReference.levelProgress, ref gameReference.level);
                    if ((FEgamePadState.Buttons.Start == ButtonState.Pressed && OldFEgamePadState.Buttons.Start == ButtonState.Released) || (FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        // Confirming starts single-player play. Both FEstate and FEoldState become
                        // NoMenu, so no screen setup is left pending.
                        gameReference.state = Game1.GameState.SPlayerIG;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        disableHeader(LV1Mission_Mode);
                        disableList(LV2MM);
                        LV2Digit1.Enabled = false;
                        LV2Digit1.Visible = false;
                        LV2Digit2.Enabled = false;
                        LV2Digit2.Visible = false;
                        menuItem = 0;
                        FEstate = MenuController.FE_Substate.NoMenu;
                        FEoldState = FEstate;
                    }
                    break;
                    //back
                    case 1:
                    if ((FEgamePadState.Buttons.Start == ButtonState.Pressed && OldFEgamePadState.Buttons.Start == ButtonState.Released) || (FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        // Back returns to the main menu. FEoldState stays LV2MM, so the main
                        // menu's setup runs next frame.
                        FEstate = MenuController.FE_Substate.LV1;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        disableHeader(LV1Mission_Mode);
                        disableList(LV2MM);
                        LV2Digit1.Enabled = false;
                        LV2Digit1.Visible = false;
                        LV2Digit2.Enabled = false;
                        LV2Digit2.Visible = false;
                        menuItem = 0;
                    }
                    break;
                }
                break;

                ///Lv2: VS///
                case MenuController.FE_Substate.LV2VS:
                // The versus screen works like the mission stage screen but uses the multiplayer
                // level fields.
                if (FEoldState != MenuController.FE_Substate.LV2VS)
                {
                    FEoldState = FEstate;
                    menuItem = 0;
                    disableHeader(LV0Title);
                    disableList(LV1);
                    enableList(LV2VS);
                    enableHeader(LV1VS_Mode);
                    LV2Digit1.position = new Vector3(-30f, 200f, 50f);
                    LV2Digit1.Enabled = true;
                    LV2Digit1.Visible = true;
                    LV2Digit2.position = new Vector3(30f, 200f, 50f);
                    LV2Digit2.Enabled = true;
                    LV2Digit2.Visible = true;
                    // The digits show levelMP here, not the single-player level.
                    getdigit1(gameReference.levelMP);
                    getdigit2(gameReference.levelMP);
                    // The positions are set through LV2MM because LV2MM and LV2VS hold the same
                    // Stage and Back objects, so this places the versus entries as well.
                    LV2MM[0].position = new Vector3(0f, 200f, -60f);
                    LV2MM[1].position = new Vector3(0f, 200f, 160f);
                    PA_TLeft.scale = 1f;
                    PA_TLeft.model=gameReference.modelDump.FE_VictoryR;
                    PA_TRight.scale = 1f;
                    PA_TRight.model = gameReference.modelDump.FE_VictoryB;
                    PA_BLeft.scale = 1f;
                    PA_BLeft.model = gameReference.modelDump.FE_VictoryR;
                    PA_BRight.scale = 1f;
                    PA_BRight.model = gameReference.modelDump.FE_VictoryB;
                }
                Selected(LV2VS);
                switch (menuItem)
                {
                    //lv select
                    case 0:
                    // The versus level is limited by levelMaxMP, not by the single-player
                    // progress.
                    Levelselect(gameReference.levelMaxMP, ref gameReference.levelMP);
                    if ((FEgamePadState.Buttons.Start == ButtonState.Pressed && OldFEgamePadState.Buttons.Start == ButtonState.Released) || (FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        gameReference.state = Game1.GameState.MPlayerIG;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        disableHeader(LV1VS_Mode);
                        disableList(LV2VS);
                        LV2Digit1.Enabled = false;
                        LV2Digit1.Visible = false;
                        LV2Digit2.Enabled = false;
                        LV2Digit2.Visible = false;
                        menuItem = 0;
                        FEstate = MenuController.FE_Substate.NoMenu;
                        FEoldState = FEstate;
                    }
                    break;
                    //back
                    case 1:
                    if ((FEgamePadState.Buttons.Start == ButtonState.Pressed && OldFEgamePadState.Buttons.Start == ButtonState.Released) || (FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        FEstate = MenuController.FE_Substate.LV1;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        disableHeader(LV1VS_Mode);
                        disableList(LV2VS);
                        LV2Digit1.Enabled = false;
                        LV2Digit1.Visible = false;
                        LV2Digit2.Enabled = false;
                        LV2Digit2.Visible = false;
                        menuItem = 0;
                    }
                    break;
                }
                break;

                ///Lv2: Controls///
                case MenuController.FE_Substate.LV2CS:
                // The controls screen has one entry, Back, with the controls picture at the centre
                // and the Instructions element as its header.
                if (FEoldState != MenuController.FE_Substate.LV2CS)
                {
                    FEoldState = FEstate;
                    menuItem = 0;
                    enableList(LV2CS);
                    enableHeader(LV1Instructions);
                    LV2Controls.position = new Vector3(0f, 200f, 0f);
                    LV2Controls.Enabled = true;
                    LV2Controls.Visible = true;
                    LV2CS[0].position = new Vector3(0f, 200f, 180f);
                }
                Selected(LV2CS);
                // The list has one entry, so menuItem is always 0 here; Selected can move neither
                // up nor down, because both moves need room in the list.
                if ((FEgamePadState.Buttons.Start == ButtonState.Pressed && OldFEgamePadState.Buttons.Start == ButtonState.Released) || (FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                {
                    switch (menuItem)
                    {
                        //back
                        case 0:
                        FEstate = MenuController.FE_Substate.LV1;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        break;
                    }
                    // The controls screen is hidden after any confirmed press, because menuItem
                    // can only be 0 on this screen.
                    disableHeader(LV1Instructions);
                    disableList(LV2CS);
                    LV2Controls.Enabled = false;
                    LV2Controls.Visible = false;
                    menuItem = 0;
                }
                break;

                ///Lv3: WinState///
                case MenuController.FE_Substate.LV3WS:
                // The win screen setup runs once on entry. It disables every gameplay component,
                // moves progress forward and saves.
                if (FEoldState != MenuController.FE_Substate.LV3WS)
                {
                    FEoldState = FEstate;
                    menuItem = 0;
                    enableList(LV3WS);
                    enableHeader(LV3Victory);
                    LV3WS[0].position = new Vector3(0f, 200f, -100f);
                    LV3WS[1].position = new Vector3(0f, 200f, 120f);
                    // Components in the game's ComponentList lose Enabled, so their updates stop
                    // while they stay visible behind the menu.
                    foreach(gameComponent temp in gameReference.ComponentList)
                    {
                        temp.Enabled = false;
                    }
                    // Progress moves forward only when the cleared level was the furthest one, and
                    // then the next level is selected. For example, level 3 with progress 3 gives
                    // progress 4 and level 4. Level 2 with progress 5 leaves progress at 5 and
                    // gives level 3.
                    if (gameReference.level == gameReference.levelProgress)
                    {
                        gameReference.levelProgress++;
                    }
                    if (gameReference.level < gameReference.levelProgress)
                    {
                        gameReference.level++;
                    }
                    PA_Center.model=gameReference.modelDump.FE_VictoryR;
                    // Progress is saved after both increments, so the saved value already includes
                    // this win.
                    gameReference.saveProgress();
                }
                Selected(LV3WS);
                switch (menuItem)
                {
                    //Continue
                    case 0:
                    // The result and pause screens respond to A only; Start is not checked.
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        gameReference.state = Game1.GameState.SPlayerIG;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        disableHeader(LV3Victory);
                        disableList(LV3WS);
                        menuItem = 0;
                        FEstate = MenuController.FE_Substate.NoMenu;
                        FEoldState = FEstate;
                    }
                    break;

                    //Quit
                    case 1:
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        // Quit turns off each gameplay component and removes it from the game's
                        // Components. The list being read is ComponentList, not Components itself.
                        foreach (gameComponent temp in gameReference.ComponentList)
                        {
                            temp.Enabled = false;
                            temp.Visible=false;
                            gameReference.Components.Remove(temp);
                        }
                        disableHeader(LV3Victory);
                        disableList(LV3WS);
                        gameReference.state = Game1.GameState.Front_End;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        // Only FEstate changes, so next frame the main menu's setup runs. The game
                        // state goes back to Front_End, which Draw needs before it shows the main
                        // menu.
                        FEstate = MenuController.FE_Substate.LV1;
                        menuItem = 0;
                    }
                    break;
                }
                break;

                ///Lv3: DefeatState///
                case MenuController.FE_Substate.LV3DS:
                // The defeat screen's setup disables every gameplay component, as the win screen
                // does, but it leaves the level and the progress unchanged.
                if (FEoldState != MenuController.FE_Substate.LV3DS)
                {
                    FEoldState = FEstate;
                    menuItem = 0;
                    enableList(LV3DS);
                    enableHeader(LV3Defeat);
                    LV3DS[0].position = new Vector3(0f, 200f, -100f);
                    LV3DS[1].position = new Vector3(0f, 200f, 120f);
                    foreach(gameComponent temp in gameReference.ComponentList)
                    {
                        temp.Enabled = false;
                    }
                    PA_Center.model=gameReference.modelDump.FE_DefeatSP;
                    PA_Center.scale = 1.8f;
                    PA_BLeft.scale = 1f;
                    PA_BLeft.model = gameReference.modelDump.FE_DefeatR;
                    PA_BRight.scale = 1f;
                    PA_BRight.model = gameReference.modelDump.FE_DefeatB;
                }
                Selected(LV3DS);
                switch (menuItem)
                {
                    ///Retry///
                    case 0:
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        // Retry restarts single-player play with the level that is already set,
                        // because nothing here changes level.
                        gameReference.state = Game1.GameState.SPlayerIG;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        disableHeader(LV3Defeat);
                        disableList(LV3DS);
                        menuItem = 0;
                        FEstate = MenuController.FE_Substate.NoMenu;
                        FEoldState = FEstate;
                    }
                    break;
                    //quit
                    case 1:
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        foreach (gameComponent temp in gameReference.ComponentList)
                        {
                            temp.Enabled = false;
                            temp.Visible = false;
                            gameReference.Components.Remove(temp);
                        }
                        disableHeader(LV3Defeat);
                        disableList(LV3DS);
                        gameReference.state = Game1.GameState.Front_End;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        FEstate = MenuController.FE_Substate.LV1;
                        menuItem = 0;
                    }
                    break;
                }
                break;
               //3p1wins
                case MenuController.FE_Substate.LV31W:
                // The player-1 win screen of versus mode. Retry replays the match and Back returns
                // to versus stage select.
                if (FEoldState != MenuController.FE_Substate.LV31W)
                {
                    FEoldState = FEstate;
                    menuItem = 0;
                    enableList(LV31W);
                    enableHeader(LV3P1_Wins);
                    LV31W[0].position = new Vector3(0f, 200f, -100f);
                    LV31W[1].position = new Vector3(0f, 200f, 120f);
                    foreach (gameComponent temp in gameReference.ComponentList)
                    {
                        temp.Enabled=false;
                    }
                    PA_Center.model=gameReference.modelDump.FE_VictoryR;
                    PA_Center.scale = 1.8f;
                    PA_BLeft.scale = 1f;
                    PA_BLeft.model = gameReference.modelDump.FE_DefeatB;
                    PA_BRight.scale = 1f;
                    PA_BRight.model = gameReference.modelDump.FE_DefeatB;
                }
                Selected(LV31W);
                switch (menuItem)
                {
                    ///Retry///
                    case 0:
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        // Retry returns to multiplayer play without touching levelMP.
                        gameReference.state = Game1.GameState.MPlayerIG;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        disableHeader(LV3P1_Wins);
                        disableList(LV31W);
                        menuItem = 0;
                        FEstate = MenuController.FE_Substate.NoMenu;
                        FEoldState = FEstate;
                    }
                    break;
                    //back
                    case 1:
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        disableHeader(LV3P1_Wins);
                        disableList(LV31W);
                        gameReference.state = Game1.GameState.Front_End;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        // Back moves to versus stage select rather than the main menu. The game
                        // state becomes Front_End so that Draw shows it, and the LV2VS setup runs
                        // next frame because FEoldState is still LV31W.
                        FEstate = MenuController.FE_Substate.LV2VS;
                        menuItem = 0;
                    }
                    break;
                }
                break;

                //3p2wins
                case MenuController.FE_Substate.LV32W:
                // The player-2 win screen mirrors the player-1 one, with a different header and
                // different decoration models.
                if (FEoldState != MenuController.FE_Substate.LV32W)
                {
                    FEoldState = FEstate;
                    menuItem = 0;
                    enableList(LV32W);
                    enableHeader(LV3P2_Wins);
                    // These writes go through LV31W, whose entries are the same Retry and Back
                    // objects as LV32W's, so they position this screen's entries too.
                    LV31W[0].position = new Vector3(0f, 200f, -100f);
                    LV31W[1].position = new Vector3(0f, 200f, 120f);
                    foreach (gameComponent temp in gameReference.ComponentList)
                    {
                        temp.Enabled=false;
                    }
                    PA_Center.model=gameReference.modelDump.FE_VictoryB;
                    PA_Center.scale = 1.8f;
                    PA_BLeft.scale = 1f;
                    PA_BLeft.model = gameReference.modelDump.FE_DefeatR;
                    PA_BRight.scale = 1f;
                    PA_BRight.model = gameReference.modelDump.FE_DefeatR;
                }
                Selected(LV32W);
                switch (menuItem)
                {
                    ///Retry///
                    case 0:
                    // Retry returns to multiplayer play, as on the player-1 win screen.
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        gameReference.state = Game1.GameState.MPlayerIG;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        disableHeader(LV3P2_Wins);
                        disableList(LV32W);
                        menuItem = 0;
                        FEstate = MenuController.FE_Substate.NoMenu;
                        FEoldState = FEstate;
                    }
                    break;
                    //back
                    case 1:
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        // Back goes to versus stage select, with the game state set back to
                        // Front_End, as on the player-1 win screen.
                        disableHeader(LV3P2_Wins);
                        disableList(LV32W);
                        gameReference.state = Game1.GameState.Front_End;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        FEstate = MenuController.FE_Substate.LV2VS;
                        menuItem = 0;
                    }
                    break;
                }
                break;

                ///PS/// Pasued State
                case MenuController.FE_Substate.LV3PS:
                // The pause screen reuses the Mission Mode element as its header and freezes every
                // gameplay component without hiding it.
                if (FEoldState != MenuController.FE_Substate.LV3PS)
                {
                    FEoldState = FEstate;
                    menuItem = 0;
                    enableList(LV3PS);
                    enableHeader(LV1Mission_Mode);
                    LV3PS[0].position = new Vector3(0f, 200f, -60f);
                    LV3PS[1].position = new Vector3(0f, 200f, 180f);
                    foreach(gameComponent temp in gameReference.ComponentList)
                    {
                        temp.Enabled=false;
                    }
                }
                Selected(LV3PS);
                switch (menuItem)
                {
                    ///Continue///
                    case 0:
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        // Continue re-enables every gameplay component, including any that were
                        // off before the pause.
                        foreach (gameComponent temp in gameReference.ComponentList)
                        {
                            temp.Enabled = true;
                        }
                        // In single-player play without CoOp, player2b is switched off again right
                        // after the loop above has enabled it.
                        if (!gameReference.CoOp && gameReference.state == Game1.GameState.SPlayerIG)
                            gameReference.player2b.Enabled = false;
                        disableHeader(LV1Mission_Mode);
                        disableList(LV3PS);
                        menuItem = 0;
                        FEstate = MenuController.FE_Substate.NoMenu;
                        FEoldState = FEstate;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                    }
                    break;
                    //quit
                    case 1:
                    if ((FEgamePadState.Buttons.A == ButtonState.Pressed && OldFEgamePadState.Buttons.A == ButtonState.Released))
                    {
                        // WallDestroy is called before the components are removed from the game's
                        // Components.
                        gameReference.WallDestroy();

                        foreach (gameComponent temp in gameReference.ComponentList)
                        {
                            temp.Enabled = false;
                            temp.Visible = false;
                            gameReference.Components.Remove(temp);
                        }
                        disableHeader(LV1Mission_Mode);
                        disableList(LV3PS);
                        gameReference.state = Game1.GameState.Front_End;
                        gameReference.audioComponent.PlayCue("FE_select_01");
                        FEstate = MenuController.FE_Substate.LV1;
                        menuItem = 0;
                    }
                    break;
                }
                break;
            }
            // These copies must stay at the end of Update. Moving them earlier would make the
            // current and previous values equal during the checks above, so no press or stick edge
            // would ever register.
            Oldstickd = stickd;
            OldFEgamePadState = FEgamePadState;
        }

        /// <summary>
        /// Shows and activates every entry at scale 0.7 and highlights the first one. Flags on the
        /// other entries are not cleared here, so a list that was not first cleared by disableList
        /// can end up with two highlighted entries.
        /// </summary>
        private void enableList(List<gameComponent> list)
        {
            list[0].flag = 1;
            foreach (gameComponent temp in list)
            {
                temp.scale = .7f;
                temp.Enabled = true;
                temp.Visible = true;
            }
        }

        /// <summary>
        /// Hides, deactivates and clears the highlight on every entry. Shared entries are affected
        /// in every list that holds them.
        /// </summary>
        private void disableList(List<gameComponent> list)
        {
            foreach (gameComponent temp in list)
            {
                temp.flag = 0;
                temp.Visible = false;
                temp.Enabled = false;
            }
        }

        /// <summary>
        /// Places a screen title at the top (z -180) at half scale and shows it.
        /// </summary>
        private void enableHeader(gameComponent title)
        {
            title.Enabled = true;
            title.Visible = true;
            title.position = new Vector3(0f, 200f, -180f);
            title.scale = .5f;
        }

        /// <summary>
        /// Hides the title and restores its scale to 1.
        /// </summary>
        private void disableHeader(gameComponent title)
        {
            title.Enabled = false;
            title.Visible = false;
            title.scale = 1f;
        }

        /// <summary>
        /// Pulses the highlighted entry, keeps the others at 0.5, and moves the highlight one step
        /// on a fresh up or down push. Callers pass the list of the active screen, and menuItem
        /// must already be a valid index in it.
        /// </summary>
        private void Selected(List<gameComponent> list)
        {
            Game1 gameReference = (Game1)Game;
            foreach (gameComponent temp in list)
            {
                // The entry with flag 1 is the highlighted one. Its counter holds the pulse
                // direction, 0 for growing and 1 for shrinking.
                if (temp.flag == 1)
                {
                    if (temp.counter == 0)
                    {
                        // The pulse runs between 0.4 and 0.65 in steps of 0.005. An entry coming
                        // from enableList at 0.7 first flips to shrinking and then takes 60 frames
                        // to reach 0.4.
                        if (temp.scale < .65)
                        {
                            temp.scale += .005f;
                        }
                        else
                        {
                            temp.counter = 1;
                        }
                    }
                    else
                        if (temp.counter == 1)
                        {
                            if (temp.scale > .4)
                            {
                                temp.scale -= .005f;
                            }
                            else
                            {
                                temp.counter = 0;
                            }
                        }
                }
                else
                {
                    // An entry that is not highlighted snaps to 0.5 every frame, so a highlight
                    // that moves away leaves no enlarged entry behind.
                    temp.scale = .5f;
                }
            }
            // Up moves toward index 0 and Down toward the end, and both stop at the ends without
            // wrapping. Every flag is cleared before the new entry is marked, so exactly one entry
            // stays highlighted, and a move sound plays.
            if (stickd == MenuController.stickD.stickUp && Oldstickd != MenuController.stickD.stickUp && menuItem > 0)
            {
                menuItem--;
                foreach (gameComponent temp in list)
                {
                    temp.flag = 0;
                }
                // menuItem was just bounds-checked against this list, so the index is in range.
                list[menuItem].flag = 1;
                gameReference.audioComponent.PlayCue("FE_Move_01");
            }
            else
                if (stickd == MenuController.stickD.stickDown && Oldstickd != MenuController.stickD.stickDown && menuItem < list.Count - 1)
                {
                    menuItem++;
                    foreach (gameComponent temp in list)
                    {
                        temp.flag = 0;
                    }
                    list[menuItem].flag = 1;
                    gameReference.audioComponent.PlayCue("FE_Move_01");
                }
        }

        /// <summary>
        /// Steps levelValue by one on a fresh left or right push, within 1..levelCap, and refreshes
        /// both digit models. For example, with a cap of 3, pushing right from 1 gives 2 and the
        /// digits show 0 and 2.
        /// </summary>
        private void Levelselect(int levelCap, ref int levelValue)
        {
            Game1 gameReference = (Game1)Game;
            // The lower bound of 1 holds only for steps made here. A value already below 1 is left
            // as it is, because stepping left needs a value above 1.
            if (stickd == MenuController.stickD.stickLeft && Oldstickd != MenuController.stickD.stickLeft && levelValue > 1)
            {
                levelValue = levelValue - 1;
                getdigit1(levelValue);
                getdigit2(levelValue);
                gameReference.audioComponent.PlayCue("FE_Move_01");
            }
            else
                if (stickd == MenuController.stickD.stickRight && Oldstickd != MenuController.stickD.stickRight && levelValue < levelCap)
                {
                    // Stepping right stops at levelCap. A value already at or above the cap cannot
                    // grow.
                    levelValue = levelValue + 1;
                    getdigit1(levelValue);
                    getdigit2(levelValue);
                    gameReference.audioComponent.PlayCue("FE_Move_01");
                }
        }

        /// <summary>
        /// Sets the left digit model to the tens digit of levelV. For 23 that is (23/10)%10 = 2.
        /// For 123 it is also 2, because the hundreds are dropped. A negative value such as -15
        /// gives -1, which matches no case and leaves the model unchanged.
        /// </summary>
        private void getdigit1(int levelV)
        {
            // The switch maps each digit 0 through 9 to its numeral model.
            switch ((levelV / 10) % 10)
            {
                case 0:
                LV2Digit1.model=((Game1)Game).modelDump.FE_0R;
                break;
                case 1:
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
                case 5:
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
                case 9:
                LV2Digit1.model = ((Game1)Game).modelDump.FE_9R;
                break;
            }
        }

        /// <summary>
        /// Sets the right digit model to the units digit, levelV % 10; 23 gives 3. A negative value
        /// gives a negative remainder, matching no case, so the model stays as it was.
        /// </summary>
        private void getdigit2(int levelV)
        {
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
                case 5:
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
                case 9:
                    LV2Digit2.model = ((Game1)Game).modelDump.FE_9R;
                    break;
            }
        }

        /// <summary>
        /// Draws the menu elements itself through Game1.DrawGameComponent, picking them by
        /// substate. Front-end screens draw only while the game state is Front_End, while the
        /// result and pause screens draw in any game state, over the gameplay scene.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            Game1 gameReference = (Game1)Game;
            // Everything up to the LV3 checks draws only on the front end.
            if (gameReference.state == Game1.GameState.Front_End)
            {
                if (FEstate == MenuController.FE_Substate.Boot)
                {
                    // The two lower decorations appear only after the boot counter passes 60, the
                    // frame on which Update gives them their title-screen models.
                    if (counter > 60)
                    {
                        ((Game1)Game).DrawGameComponent(PA_BLeft);
                        ((Game1)Game).DrawGameComponent(PA_BRight);
                    }
                    foreach (gameComponent temp in LV0)
                    {
                        if (temp.Visible)
                        {
                            ((Game1)Game).DrawGameComponent(temp);
                        }
                    }
                }
                // The main menu draws all four corner decorations, the title header and the
                // visible entries.
                if (FEstate == MenuController.FE_Substate.LV1)
                {
                    ((Game1)Game).DrawGameComponent(PA_TLeft);
                    ((Game1)Game).DrawGameComponent(PA_TRight);
                    ((Game1)Game).DrawGameComponent(PA_BLeft);
                    ((Game1)Game).DrawGameComponent(PA_BRight);
                    if (LV0Title.Visible)
                    {
                        ((Game1)Game).DrawGameComponent(LV0Title);
                    }
                    foreach (gameComponent temp in LV1)
                    {
                        if (temp.Visible)
                        {
                            ((Game1)Game).DrawGameComponent(temp);
                        }
                    }
                }
                if (FEstate == MenuController.FE_Substate.LV2MM)
                {
                    ((Game1)Game).DrawGameComponent(PA_TLeft);
                    ((Game1)Game).DrawGameComponent(PA_TRight);
                    ((Game1)Game).DrawGameComponent(PA_BLeft);
                    ((Game1)Game).DrawGameComponent(PA_BRight);
                    if (LV1Mission_Mode.Visible)
                    {
                        ((Game1)Game).DrawGameComponent(LV1Mission_Mode);
                    }
                    foreach (gameComponent temp in LV2MM)
                    {
                        if (temp.Visible)
                        {
                            ((Game1)Game).DrawGameComponent(temp);
                        }
                    }
                }
                // The versus stage screen draws only two of the four decorations that its setup
                // prepares.
                if (FEstate == MenuController.FE_Substate.LV2VS)
                {
                    ((Game1)Game).DrawGameComponent(PA_TLeft);
                    ((Game1)Game).DrawGameComponent(PA_BRight);
                    if (LV1VS_Mode.Visible)
                    {
                        ((Game1)Game).DrawGameComponent(LV1VS_Mode);
                    }
                    foreach (gameComponent temp in LV2VS)
                    {
                        if (temp.Visible)
                        {
                            ((Game1)Game).DrawGameComponent(temp);
                        }
                    }
                }
                // The controls list, the controls picture and the level digits are drawn on any
                // front-end screen where they are visible. Their Visible flags alone decide
                // whether they appear.
                foreach (gameComponent temp in LV2CS)
                {
                    if (temp.Visible)
                    {
                        ((Game1)Game).DrawGameComponent(temp);
                    }
                }
                if (LV2Controls.Visible)
                {
                    ((Game1)Game).DrawGameComponent(LV2Controls);
                }
                if (LV2Digit1.Visible)
                {
                    ((Game1)Game).DrawGameComponent(LV2Digit1);
                }
                if (LV2Digit2.Visible)
                {
                    ((Game1)Game).DrawGameComponent(LV2Digit2);
                }
            }
            // The pause screen draws only its entries: no header and no decorations.
            if (FEstate == MenuController.FE_Substate.LV3PS)
            {
                foreach (gameComponent temp in LV3PS)
                {
                    if (temp.Visible && FEstate == MenuController.FE_Substate.LV3PS)
                    {
                        ((Game1)Game).DrawGameComponent(temp);
                    }
                }
            }
            // The win screen draws the centre decoration, the Victory header and its entries.
            if (FEstate == MenuController.FE_Substate.LV3WS)
            {
                ((Game1)Game).DrawGameComponent(PA_Center);
                if (LV3Victory.Visible)
                {
                    ((Game1)Game).DrawGameComponent(LV3Victory);
                }
                foreach (gameComponent temp in LV3WS)
                {
                    if (temp.Visible)
                    {
                        ((Game1)Game).DrawGameComponent(temp);
                    }
                }
            }
            if (FEstate == MenuController.FE_Substate.LV3DS)
            {
                ((Game1)Game).DrawGameComponent(PA_Center);
                ((Game1)Game).DrawGameComponent(PA_BLeft);
                ((Game1)Game).DrawGameComponent(PA_BRight);
                if (LV3Defeat.Visible)
                {
                    ((Game1)Game).DrawGameComponent(LV3Defeat);
                }
                foreach (gameComponent temp in LV3DS)
                {
                    if (temp.Visible)
                    {
                        ((Game1)Game).DrawGameComponent(temp);
                    }
                }
            }
            if (FEstate == MenuController.FE_Substate.LV31W)
            {
                ((Game1)Game).DrawGameComponent(PA_Center);
                ((Game1)Game).DrawGameComponent(PA_BLeft);
                ((Game1)Game).DrawGameComponent(PA_BRight);
                if (LV3P1_Wins.Visible)
                {
                    ((Game1)Game).DrawGameComponent(LV3P1_Wins);
                }
                foreach (gameComponent temp in LV31W)
                {
                    if (temp.Visible)
                    {
                        ((Game1)Game).DrawGameComponent(temp);
                    }
                }
            }
            if (FEstate == MenuController.FE_Substate.LV32W)
            {
                ((Game1)Game).DrawGameComponent(PA_Center);
                ((Game1)Game).DrawGameComponent(PA_BLeft);
                ((Game1)Game).DrawGameComponent(PA_BRight);
                if (LV3P2_Wins.Visible)
                {
                    ((Game1)Game).DrawGameComponent(LV3P2_Wins);
                }
                foreach (gameComponent temp in LV32W)
                {
                    if (temp.Visible)
                    {
                        ((Game1)Game).DrawGameComponent(temp);
                    }
                }
            }
            // The base Draw runs last, after all of this class's own drawing.
            base.Draw(gameTime);
        }
    }
}
