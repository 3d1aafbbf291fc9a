/*
 * Runs the whole game as a state machine over GameState: each Update case compares state with
 * oldState to run one-time entry work (build the level through LevelSetup, create both Player
 * components and the 256-missile pool, restart music), then runs per-frame logic until a check
 * switches state. The win, defeat and multiplayer-result states tear down everything listed in
 * ComponentList and hand control to MenuController by writing its FEstate. In-level frames read
 * two gamepads, then check deaths, level end, pause and co-op joining in a fixed order, while the
 * collision helpers subtract health by difficulty and bullet type. Draw renders path nodes,
 * registered components, player explosions, bullet billboards through QuadManager, a fading black
 * overlay and the level name. The save region drives sign-in and storage-device selection across
 * frames and reads or writes a single Int32 holding levelProgress.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Bullet_Trap
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Resources
        /// <summary>
        /// Created in Initialize and added to Components; every PlayCue call and sound-bank lookup
        /// in this class goes through it, so nothing that plays sound may run before Initialize.
        /// </summary>
        public AudioComponent audioComponent;
        /// <summary>
        /// Only touched by soundClean, which stops and disposes it together with IGcue.
        /// </summary>
        Cue FEcue = null;
        /// <summary>
        /// The music cue for the current state; each state entry calls soundClean first and then
        /// fetches a new cue from the sound bank instead of replaying the old one.
        /// </summary>
        Cue IGcue = null;
        /// <summary>
        /// Read-only access to the same component stored in audioComponent.
        /// </summary>
        internal AudioComponent Audio
        {
            get
            {
                return audioComponent;
            }
        }
        /// <summary>
        /// Write-only; forwards straight to audioComponent.Position, so it throws if set before
        /// Initialize has created the component.
        /// </summary>
        internal Vector2 AudioListeningPosition
        {
            set
            {
                audioComponent.Position = value;
            }
        }
        #endregion
        #region resources for game states etc

        /// <summary>
        /// Every component that belongs to one level goes here; leaving a level disables, hides,
        /// disposes and removes each entry from Components, so anything that must survive between
        /// levels must not be added.
        /// </summary>
        public List<DrawableGameComponent> ComponentList;//All Game State Components
        public List<DrawableGameComponent> MenuList;//All menu components
        /// <summary>
        /// Its FEstate substate is how this class switches menu screens: NoMenu lets gameplay run,
        /// LV3PS is the pause screen that also stops missile updates, and the result states select
        /// the win, defeat or completion screens.
        /// </summary>
        public MenuController MainMenu;//Menu Controller Component
        /// <summary>
        /// Starts at (-10,-10) and spans 1600x1100, which covers the whole 1280x720 back buffer
        /// with a margin on every side.
        /// </summary>
        public Rectangle alphaRect;//Used to draw the screen fade effect
        /// <summary>
        /// Alpha is set to 255 on entering a level and lowered by 2 per defAmbAdjust call; from 255
        /// it takes 127 steps to reach 1 and one more to clamp to 0, so the overlay and the level
        /// name last 128 unpaused frames.
        /// </summary>
        public Color alphaRectCol = new Color(0, 0, 0, 255);//For tracking color of alpha rect
        public Texture2D alphaRectTex;//Texture Loader
        public SpriteFont font;//Font loader
        /// <summary>
        /// Values 0 to 3 pick the main controller slot; -1 makes getCurrentGamer return null and
        /// updateWaitForSignIn return at once, while getCurrentPlayerIndex maps it to
        /// PlayerIndex.One.
        /// </summary>
        public int activePlayer = -1;//Used by UPDATE and DRAW loops to hide unused player data
        /// <summary>
        /// Stays -1 until ActivateCoOp finds another pad pressing Start; while -1,
        /// getCurrentPlayerIndex2 reads PlayerIndex.Two.
        /// </summary>
        public int activePlayer2 = -1;//Used by UPDATE and DRAW loops to hide unused player data
        public GraphicsDeviceManager graphics;//Graphics Manager
        private SpriteBatch spriteBatch;//Spritebatch
        Effect standard;
        Effect Glow;
        /// <summary>
        /// updateBackdrop assigns its model on every state entry that calls it, so it must be
        /// non-null by the time the front end or a level is first entered.
        /// </summary>
        public Pickup_PFX BackdropPFX;
        /// <summary>
        /// Created in Initialize from CamPosition and CamLookAt; its view and projection matrices
        /// feed every draw helper and the level-name projection in Draw.
        /// </summary>
        public Camera camera; //In game rendering camera

        //Players
        public Player player1b;
        /// <summary>
        /// Rebuilt on each level entry; in single player without co-op it exists but is disabled,
        /// hidden, not alive and parked at (-3000,20,0) until ActivateCoOp turns it on.
        /// </summary>
        public Player player2b;
        /// <summary>
        /// Built once with 16 particles and reused for every death of player 1; playerdead arms it,
        /// updateSPIG or updateMPIG advances it, Draw renders its live particles.
        /// </summary>
        private Explosion boom1;//Player1 Explosion
        private Explosion boom2;//Player2 Explosion
        /// <summary>
        /// Set to 20 by playerdead; each in-level update decrements it and runs one particle
        /// update, so the explosion is updated 20 times, while Draw stops rendering it once the
        /// counter falls to 1.
        /// </summary>
        private int boom1Count = 0;//Player1 Explosion Counter
        private int boom2Count = 0;//Player2 Explosion Counter
        /// <summary>
        /// Registered as a component in Initialize and the source of the backdrop, trail and
        /// player-2 prompt models used here.
        /// </summary>
        public ModelDump modelDump; //All in game modeling assets get loaded here
        /// <summary>
        /// WallDestroy moves the collision boxes of these four walls far from the origin at the end
        /// of each level.
        /// </summary>
        public Block_Basic TopWall;//Top border wall
        public Block_Basic BottomWall;//Bottom border wall
        public Block_Basic LeftWall;//LEFT border wall
        public Block_Basic RightWall;//RIGHT border wall
        public Block_Basic[] Bdef;//A collection of destructible blocks
        public Block_Constraint[] Constraints;//A Collection of non destructible blocks
        public Pickup[] Pickups;//A collection of pickups that appear in game
        /// <summary>
        /// Path for a team-1 player: UpdatePlayerPos moves between consecutive entries and bounds
        /// its index checks with numNodesA, so the count and the array length must agree.
        /// </summary>
        public gameComponent[] NodesA;//Array of friendly nodes
        /// <summary>
        /// Path for a team-2 player, bounded by numNodesB; player2b starts on its last entry.
        /// </summary>
        public gameComponent[] NodesB;//Array of Teammate Nodes
        /// <summary>
        /// checkLevelComplete counts the non-null entries whose numELeft is 0 and compares that
        /// count with numOfEnemyNodes; TestcollisionE walks every enemy of every entry.
        /// </summary>
        public Node_Enemy[] ENodes;//Array of enemy nodes
        public int numNodesA;//Number of FriendlyNodes
        public int numNodesB;//Number of teammate nodes
        /// <summary>
        /// A single-player level only ends when exactly this many non-null enemy nodes are cleared,
        /// so the level setup has to set it to the real node count.
        /// </summary>
        public int numOfEnemyNodes = 99;//Number of enemy nodes
        public bool gameCompleted = false;//Flag is set to false unless Player has completed all levels
        public string[] LevelNmsSP;//A list of names for Single Player Levels
        public string[] LevelNmsMP;//A list of names for Multiplayer Levels
        /// <summary>
        /// setuptiles(this, false) builds a single-player level and setuptiles(this, true) a
        /// multiplayer one, filling this game's node, block and count fields before the players are
        /// placed.
        /// </summary>
        LevelSetup levelsetup = new LevelSetup();//A collection of methods that set up the levels
        /// <summary>
        /// One-based: Draw reads LevelNmsSP[level - 1] and updateBackdrop uses level % 5, so it
        /// must stay between 1 and the length of LevelNmsSP.
        /// </summary>
        public int level = 1;//Active Level Loading Single Player
        public int levelMP = 1;//Active Levbel Loading Multiplayer
        /// <summary>
        /// The only value written to and read from the save file; it never decreases in SPlayerWS
        /// and is clamped to 50, or to 9 in trial mode.
        /// </summary>
        public int levelProgress = 1;//Holds the furthest level reached, this is what gets saved
        /// <summary>
        /// Sizes LevelNmsSP in Initialize; in the full game, advancing to levelMaxSP + 1 marks the
        /// game completed, and trial mode later lowers it to 9 without resizing the array.
        /// </summary>
        public int levelMaxSP = 50;//Max Levels Single Player
        public int levelMaxMP = 12;//Max Levels Multiplayer
        /// <summary>
        /// A value of 1 lets the shoulder buttons wrap from the last node to the first and back;
        /// any other value stops movement at either end.
        /// </summary>
        public int NodeLoop = 0;//Used to indicate to Player if Wrap mode is on
        /// <summary>
        /// Chooses the damage row in Testcollision; every multiplayer level entry forces it back to
        /// normal.
        /// </summary>
        public Difficulty difficulty = Difficulty.normal;//determins dmg per bullet
        /// <summary>
        /// Set by ActivateCoOp and cleared on returning to the front end; it decides whether
        /// checkLevelFail needs both players dead and whether player 2 may pause.
        /// </summary>
        public bool CoOp = false;//Do we have a co-op player
        /// <summary>
        /// The press-start model added in single player without co-op; ActivateCoOp hides it, and
        /// Draw renders it with DrawGameComponentFE while it is visible.
        /// </summary>
        private gameComponent P2PS = null;//Player2 press start notifier
        /// <summary>
        /// Incremented once on each entry to MPlayer1W; P2Wins likewise for MPlayer2W.
        /// </summary>
        public int P1Wins = 0;//Player 1 win counter for Multiplayer
        public int P2Wins = 0;//Player 2 win counter for multiplayer
        /// <summary>
        /// Shared frame counter for the single-player win, the single-player loss and the
        /// multiplayer result: each qualifying frame adds 1, and once it passes 120 (the 121st
        /// frame) the state changes and it returns to 0.
        /// </summary>
        public int levelEndDelay = 0;//Timer controls transition to win/lose screen
        /// <summary>
        /// Size of the missile pool, matching the 256 billboards allocated for each bullet texture.
        /// </summary>
        public int numMissiles = 256;//Number of available missiles to loop on screen
        /// <summary>
        /// Recreated on each in-level state entry and disposed by the level-end checks.
        /// </summary>
        public Missile[] missiles;//Missile array
        public Firing firing;//Routines for firing and managing bullets
        /// <summary>
        /// Owns the bullet billboards; built in Initialize from graphics.GraphicsDevice and drawn
        /// in one call at the end of DrawBullets.
        /// </summary>
        public QuadManager quadManager;//Sprite billboard manager
        /// <summary>
        /// Eleven arrays of 256 quads, one per texture in the order they are loaded in Initialize;
        /// DrawBullets addresses them by position 0 to 10, so that order and its switch tables must
        /// change together.
        /// </summary>
        public List<QuadManager.Quad[]> bullets;//array of sprite billboards
        #endregion
        #region Player input collection variables
        /// <summary>
        /// Edge detection throughout compares a Pressed button here with Released in the matching
        /// old state; both old states are copied at the end of updateSPIG and updateMPIG.
        /// </summary>
        GamePadState gamePadState;//Active gamepad from player 1
        GamePadState OldgamePadState;//Last known state of active gamepad
        GamePadState gamePadState2;//Active gamepad from player 2
        GamePadState OldgamePadState2;//Last known state of active gamepad for player 2
        #endregion
        #region Background and other GameState tracking variables
        /// <summary>
        /// The front-end and in-level room component, drawn with DrawOrder 0; pausing disables it
        /// and resuming enables it again.
        /// </summary>
        Room Background;//Room Based environment for the front end
        /// <summary>
        /// Each Update case copies state into this at its end, so a mismatch means the first frame
        /// in a state and runs that state's entry block; starting at NullState makes the Front_End
        /// entry run on the very first frame.
        /// </summary>
        public GameState oldState = GameState.NullState;//Tracking Gamestate - Collection of enum states stored in this class
        public GameState state = GameState.Front_End;
        #endregion
        #region WATCHER SHIP STUFF
        //Used for spinny fighters front end, which don't seem to work any more.

        private GameObject Watcher = new GameObject();

        #endregion
        #region Randomizer
        /// <summary>
        /// Shared random source, public so other components can draw from the same generator.
        /// </summary>
        public Random r = new Random();
        #endregion
        #region Player Identity
        /// <summary>
        /// Passed to the Player constructors as 0 and 9; the same two numbers are the bulletTeam
        /// values that TestcollisionE lets damage enemies and that DrawBullets gives their own
        /// bullet textures.
        /// </summary>
        private int playerIdentityA = 0;//Player 1 Ident
        private int playerIdentityB = 9;//Player 2 ident
        #endregion
        #region enemy ship stuff
        private const int numEships = 8;//Not needed anymore
        private const float ESMinSpeed = 0f;//Enemy ship mobility basically no longer req
        private const float ESMaxSpeed = 0f;//Enemy ship mobility basically no longer req
        #endregion
        #region Player Start/End Node Vectors
        Vector3 ESminpos = new Vector3(-340, 0, -200);
        Vector3 ESmaxpos = new Vector3(340, 0, 200);
        #endregion
        #region Camera vectors
        /// <summary>
        /// Passed to the Camera constructor in Initialize together with CamLookAt at the origin;
        /// the camera sits 6000 units along +Y.
        /// </summary>
        Vector3 CamPosition = new Vector3(0, 6000, 0);
        Vector3 CamLookAt = new Vector3(0, 0, 0);
        #endregion
        Vector3 EhitCol = new Vector3(0,1,0);
        #region colour ajustments
        /// <summary>
        /// The three fade channels always move together in defAmbAdjust and are reset to 0.025 on
        /// every level entry.
        /// </summary>
        float defAmbientR = 0.3f;
        float defAmbientG = 0.3f;
        float defAmbientB = 0.3f;
        bool defAmbUp = true;//Whether the ambient colour fade for game rooms is rising
        /// <summary>
        /// defEmmissive is what the draw helpers use as ambient light, so it carries the fade;
        /// defAmbient is updated by the same steps.
        /// </summary>
        Vector3 defAmbient;
        Vector3 defEmmissive;
        #endregion
        Vector3 FEAmb = new Vector3(1, 1, 1);
        #region FE Special Vectors
        /// <summary>
        /// Zero specular used by the front-end, particle and additive draw helpers so those objects
        /// get no highlight.
        /// </summary>
        Vector3 FESpec = Vector3.Zero;//Flat Vector
        /// <summary>
        /// Specular colour for level geometry in DrawGameComponent and DrawGameComponentA;
        /// updateBackdrop replaces it per single-player level, while multiplayer keeps whatever
        /// value was last set.
        /// </summary>
        Vector3 defSpec = new Vector3(0.4f, 0.4f, 0.8f);//flat vector
        #endregion
        public Vector3 BGFXpos = new Vector3(0, -300, 0);
        private GameObject terrain = new GameObject();
        #region startup stuff
        /// <summary>
        /// True means the next updateWaitForSignIn call should open the sign-in panel; it is
        /// cleared once the panel is shown or a gamer is found.
        /// </summary>
        private bool startSignIn = true;
        #endregion
        /// <summary>
        /// Requests a 1280x720 back buffer, sets the content root, and adds GamerServicesComponent,
        /// which the Guide and Gamer.SignedInGamers calls elsewhere in this class depend on.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";

            Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        /// 
        protected override void Initialize()
        {
            //We Start the audio component from here.
            audioComponent = new AudioComponent(this);
            // Added before base.Initialize so the framework initializes it along with the other
            // components registered here.
            Components.Add(audioComponent);

            // Both lists must exist before any state entry or pause toggle walks them.
            ComponentList = new List<DrawableGameComponent>();
            MenuList = new List<DrawableGameComponent>();

            // The camera is built before any component that draws, since every draw helper reads
            // its matrices.
            camera = new Camera(this, CamPosition, CamLookAt, Vector3.Forward);
            Components.Add(modelDump = new ModelDump(this));
            Components.Add(camera);
            Components.Add(MainMenu = new MenuController(this));

            // Draws above Background (DrawOrder 0); the player-2 prompt uses 10, which places it
            // above the menu.
            MainMenu.DrawOrder = 9;
            MenuList.Add(MainMenu);

            Components.Add(Background = new Room(this));
            Background.DrawOrder = 0;

            Components.Add(firing = new Firing(this));
            // Each player gets its own 16-particle explosion, reused for every death.
            boom1 = new Explosion(this, 16);
            boom2 = new Explosion(this, 16);
            // The arrays are sized from the current maxima before setupStrings fills indices 0 to
            // 49 and 0 to 11, so setupStrings needs at least 50 and 12 slots here.
            LevelNmsSP = new string[levelMaxSP];
            LevelNmsMP = new string[levelMaxMP];
            setupStrings();
            // Uses graphics.GraphicsDevice, which exists by the time Initialize runs but not in
            // the constructor.
            quadManager = new QuadManager(this, graphics.GraphicsDevice);

            // Sets the starting fade colour; each level entry resets the channels to 0.025 before
            // defAmbAdjust ramps them.
            defAmbient = new Vector3(defAmbientR, defAmbientG, defAmbientB);
            defEmmissive = new Vector3(0, 0, 0);
            alphaRect = new Rectangle(-10, -10, 1600,1100);
            
            // Index order is 0 Bullet_Def, 1 Bullet_DefB, 2 Bullet_DefE, 3 Bullet_DefEB, 4
            // Bullet_Missile_R, 5 Bullet_Missile_B, 6 Bullet_Missile_E, 7 Bullet_Wll_R, 8
            // Bullet_Wll_B, 9 Particle_Bullet_Fat, 10 Particle_Bullet_FatB; DrawBullets relies on
            // exactly these positions.
            bullets = new List<QuadManager.Quad[]>();
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Bullet_Def")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Bullet_DefB")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Bullet_DefE")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Bullet_DefEB")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Bullet_Missile_R")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Bullet_Missile_B")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Bullet_Missile_E")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Bullet_Wll_R")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Bullet_Wll_B")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Particle_Bullet_Fat")));
            bullets.Add(quadManager.AddQuads(256, Content.Load<Texture2D>("Textures\\Particle_Bullet_FatB")));

            // Initializes every component added above and then triggers LoadContent.
            base.Initialize();
        }
        /// <summary>
        /// Called once per unpaused in-level frame: rising, it adds 0.02 per call and copies the
        /// value while it stays under 0.98, so from 0.025 the last copied value is 0.965 and the
        /// 48th step (0.985) flips direction. Falling, it subtracts 0.05 while above 0.05, copying
        /// to defEmmissive each step and to defAmbient only while above 0.2; from 0.985 defAmbient
        /// stops at about 0.235 and the loop stops at about 0.035.
        /// </summary>
        private void defAmbAdjust()
        {
            if (defAmbUp)
            {
                
                defAmbientR += 0.02f;
                defAmbientG += 0.02f;
                defAmbientB += 0.02f;
                // The value that crosses 0.98 is stored in the fields but never copied, so the
                // brightest applied ambient is the step before it.
                if (defAmbientR < 0.98f)
                {
                    defEmmissive.X = defAmbientR;
                    defEmmissive.Y = defAmbientG;
                    defEmmissive.Z = defAmbientB;
                    defAmbient.X = defAmbientR;
                    defAmbient.Y = defAmbientG;
                    defAmbient.Z = defAmbientB;
                }
                else
                {
                    defAmbUp = false;
                }
            }
            else
            {
                // Once at or below 0.05 nothing changes any more, which leaves the lighting dim
                // for the rest of the level.
                if (defAmbientR > 0.05f)
                {
                    defAmbientR -= 0.05f;
                    defAmbientG -= 0.05f;
                    defAmbientB -= 0.05f;
                    defEmmissive.X = defAmbientR;
                    defEmmissive.Y = defAmbientG;
                    defEmmissive.Z = defAmbientB;
                    if (defAmbientR > 0.2f)
                    {
                        defAmbient.X = defAmbientR;
                        defAmbient.Y = defAmbientG;
                        defAmbient.Z = defAmbientB;
                    }
                }

            }
            // Alpha is a byte, so subtracting 2 from 0 or 1 would wrap to 254 or 255; clamping to
            // 0 keeps the overlay faded out.
            if (alphaRectCol.A < 2)
            {
                alphaRectCol.A = 0;
            }
            else
            {
                alphaRectCol.A -= 2;
            }
        }
        /// <summary>
        /// Fills in the level names for single player and multiplayer.
        /// </summary>
        public void setupStrings()
        {
                LevelNmsSP[0] = ("Fish in a barrel");
                LevelNmsSP[1] = ("They shoot back");
                LevelNmsSP[2] = ("Surrounded");
                LevelNmsSP[3] = ("They cheat");
                LevelNmsSP[4] = ("A lot like me");
                LevelNmsSP[5] = ("Only hurting yourself");
                LevelNmsSP[6] = ("Swarm");
                LevelNmsSP[7] = ("He's behind you");
                LevelNmsSP[8] = ("You'll have to go through me");
                LevelNmsSP[9] = ("Danger");
                LevelNmsSP[10] = ("Blast radius");
                LevelNmsSP[11] = ("More bullets");
                LevelNmsSP[12] = ("Out of reach");
                LevelNmsSP[13] = ("The Cage");
                LevelNmsSP[14] = ("The master");
                LevelNmsSP[15] = ("Shield failure");
                LevelNmsSP[16] = ("Open sesami");
                LevelNmsSP[17] = ("Gauntlet");
                LevelNmsSP[18] = ("Just Dodge");
                LevelNmsSP[19] = ("They just get meaner");
                LevelNmsSP[20] = ("Cornered");
                LevelNmsSP[21] = ("Rocket science");
                LevelNmsSP[22] = ("Tribute");
                LevelNmsSP[23] = ("Run Em Down");
                LevelNmsSP[24] = ("Rocket master");

                LevelNmsSP[25] = ("Panic room");
                LevelNmsSP[26] = ("Self harm");
                LevelNmsSP[27] = ("Sideswipe");
                LevelNmsSP[28] = ("Duck and cover");
                LevelNmsSP[29] = ("Pinball masters");
                
                
                LevelNmsSP[30] = ("Damned if you do");
                LevelNmsSP[31] = ("Wall of shields");
                LevelNmsSP[32] = ("Perpendicular");
                LevelNmsSP[33] = ("Belly of the beast");
                LevelNmsSP[34] = ("Flank master");
                LevelNmsSP[35] = ("Parade");
                LevelNmsSP[36] = ("Close combat");
                LevelNmsSP[37] = ("Fleeting fortress");
                LevelNmsSP[38] = ("Pink or brown");
                LevelNmsSP[39] = ("The minions");
                
                LevelNmsSP[40] = ("Don't stand there");
                LevelNmsSP[41] = ("Rotton Core");
                LevelNmsSP[42] = ("Bodyguards");
                LevelNmsSP[43] = ("Shooting gallery");
                LevelNmsSP[44] = ("Tag team");
                
                
                LevelNmsSP[45] = ("Dodge more");
                LevelNmsSP[46] = ("You are Rubber I am glue");
                LevelNmsSP[47] = ("Corridors of power");
                LevelNmsSP[48] = ("Home stretch");
                LevelNmsSP[49] = ("Boss Fight");

                LevelNmsMP[0] = "Roundabout";//Corridors layout
                LevelNmsMP[1] = "Standoff";//Side by side, long bars of boxed in objects
                LevelNmsMP[2] = "Chaos";//Chaos, basically blocks everywhere
                LevelNmsMP[3] = "Boxed in";//Starts with people Surrounded
                LevelNmsMP[4] = "Obstruction";//Starts with people boxed in differents quads
                LevelNmsMP[5] = "Interweave";//Same as above but different layout
                LevelNmsMP[6] = "Distraction";//two X formations
                LevelNmsMP[7] = "Claustraphobia";//Long corridors either side and both boxed in
                LevelNmsMP[8] = "Pongish";//3 barriers vertical at start
                LevelNmsMP[9] = "Angry Neighbours";//2 Horizontal Barriers
                LevelNmsMP[10] = "Trench fight";//3 horizontal barriers
                LevelNmsMP[11] = "Frustration";//2 X boxes
           
        }
        /// <summary>
        /// Exposes the batch created in LoadContent; it is null before LoadContent runs.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }
        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()

        {

            // Create a new SpriteBatch, which can be used to draw textures.

            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Load Fonts

           
            font = Content.Load<SpriteFont>("Impact");
            //Effects
            standard = Content.Load<Effect>("Models\\Assets\\Standard");
            // The font loaded just above is what DrawString and the level-name measurement use.
            Glow = Content.Load<Effect>("Models\\Assets\\Glow");
            
            //Watcher stuff
            Watcher.model = Content.Load<Model>("Models\\Fighter_B");
            // The model is loaded first because setupCol is called after the scale and position
            // are set.
            Watcher.scale = 0.2f;
            Watcher.position = new Vector3(0, 20, 50);
            Watcher.setupCol();
            // The texture stretched over alphaRect to draw the fade overlay.
            alphaRectTex = Content.Load<Texture2D>("Textures\\Black");

        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Each case follows the same pattern: run the entry block when oldState differs, then
            // copy state into oldState, then do the per-frame work; code that changes state takes
            // effect on the next Update.
            switch (state)
            {
                case GameState.Front_End:
                    {
                        // Entering the front end clears co-op, restarts the front-end music,
                        // re-enables the room and its backdrop, stops any vibration, and parks
                        // player 2's collision sphere at (-3000,20,0).
                        if (oldState != GameState.Front_End)
                        {
                            CoOp = false;
                            soundClean();
                            // A new cue is fetched each time because soundClean has just stopped
                            // and disposed the previous one.
                            IGcue = this.audioComponent.m_SoundBank.GetCue("Bullet_Trap_001");
                            IGcue.Play();
                            Background.Enabled = true;
                            updateBackdrop();
                            if (player1b != null)
                            {
                                player1b.Vibration(player1b.Me, 0,0,0);
                            }
                            if (player2b != null)
                            {
                                player2b.Vibration(player2b.Me, 0, 0, 0);
                                player2b.colSphere.Center = new Vector3(-3000, 20, 0);
                            }

                        }
                        // Polled every front-end frame until a storage device has been chosen, so
                        // sign-in, the device selector and the one-time load all advance from
                        // here.
                        if (!saveSetupComplete)
                        {
                            storageSetup();
                        }

                        oldState = state;
                        break;
                    }
                case GameState.SPlayerIG:
                    {
                        // The level is built before the players are created because their starting
                        // positions come from NodesA and NodesB, which setuptiles fills.
                        if (oldState != GameState.SPlayerIG)
                        {
                            // An opaque overlay hides the level while the fade starts from 0.025;
                            // Draw keeps showing the level name until the alpha reaches 0.
                            alphaRectCol.A = 255;
                            
                            levelsetup.setuptiles(this, false);
                            defAmbUp = true;
                            defAmbientR = 0.025f;
                            defAmbientG = 0.025f;
                            defAmbientB = 0.025f;
                            defEmmissive.X = 0.025f;
                            defEmmissive.Y = 0.025f;
                            defEmmissive.Z = 0.025f;
                            // Fresh players each level; the previous ones were disposed and
                            // removed during the last teardown.
                            Components.Add(player1b = new Player(this,playerIdentityA,1));
                            ComponentList.Add(player1b);
                            
                            Components.Add(player2b = new Player(this, playerIdentityB,2));
                            ComponentList.Add(player2b);
                            player1b.position = NodesA[0].position;
                            // Player 2 starts on the last node of its path, with both node indices
                            // set to that slot so it is not treated as mid-move.
                            player2b.position = NodesB[NodesB.Length - 1].position;
                            player2b.CPlayerNode = NodesB.Length - 1;
                            player2b.NPlayerNode = NodesB.Length - 1;
                            Background.Enabled = true;
                            updateBackdrop();
                            // Without co-op, player 2 and its shield, turret and health bar are
                            // switched off, and the press-start prompt is created and added to
                            // ComponentList so the level teardown removes it.
                            if (!CoOp)
                            {
                                player2b.Enabled = false;
                                player2b.Visible = false;
                                player2b.shieldb.Enabled = false;
                                player2b.shieldb.Visible = false;
                                player2b.turret.Enabled = false;
                                player2b.turret.Visible = false;
                                player2b.HealthBar.Enabled = false;
                                player2b.HealthBar.Visible = false;
                                player2b.colSphere.Center = new Vector3(-3000, 20, 0);
                                player2b.alive = false;
                                Components.Add(P2PS = new gameComponent(this));
                                ComponentList.Add(P2PS);
                                P2PS.DrawOrder = 10;
                                P2PS.position = new Vector3(370, 81, 170);
                                P2PS.model = modelDump.FE_P2Start;
                                P2PS.scale = 0.6f;
                                P2PS.Visible = true;
                            }
                            // The pool is rebuilt every level because the level-end checks dispose
                            // the previous missiles.
                            missiles = new Missile[numMissiles];

                            for (int mi = 0; mi < numMissiles; mi++)
                            {
                                missiles[mi] = new Missile(this);
                            }
                           
                            soundClean();
                            IGcue = this.audioComponent.m_SoundBank.GetCue("Bullet_Trap_005");
                            IGcue.Play();
                            
                        }
                        oldState = state;
                            // While the system guide is shown, in-level logic, the fade and
                            // missile updates all freeze; registered components are still updated
                            // by base.Update below.
                            if (!Guide.IsVisible)
                            {
                                defAmbAdjust();
                                updateSPIG();

                                // Missiles only update while the pause screen is not showing.
                                if (MainMenu.FEstate != MenuController.FE_Substate.LV3PS)
                                {
                                    foreach (Missile m in missiles)
                                    {
                                        m.Updatebullets();
                                    }
                                }
                            }
                            
                        
                        break;
                    }
                // Entering the win screen advances the level; in the full game, finishing level 50
                // moves level to 51, which equals levelMaxSP + 1 and marks the game completed
                // before the clamps pull level and levelProgress back to 50.
                case GameState.SPlayerWS:
                    {
                        if (oldState != GameState.SPlayerWS)
                        {
                            gameCompleted = false;
                            this.level++;
                            if (!Guide.IsTrialMode && this.level == levelMaxSP+1)
                            {
                                this.gameCompleted = true;
                            }
                            
                                // Progress only ever grows, so replaying an early level never
                                // lowers the saved value.
                                if (levelProgress < this.level)
                                {
                                    levelProgress = this.level;
                                }
                                if (levelProgress > 50)
                                {
                                    levelProgress = 50;
                                }
                                if (this.level > 50)
                                {
                                    this.level = 50;
                                }
                                // Walls are moved away and every level component is disabled,
                                // hidden, disposed and removed from Components; the list itself is
                                // cleared after the loop because it is being enumerated.
                                WallDestroy();
                                foreach (DrawableGameComponent c in this.ComponentList)
                                {
                                    c.Enabled = false;
                                    c.Visible = false;
                                    c.Dispose();
                                    Components.Remove(c);
                                }
                                // player1b and player2b still refer to the disposed players here;
                                // only Vibration is called to stop the rumble.
                                player1b.Vibration(player1b.Me, 0, 0, 0);
                                player2b.Vibration(player2b.Me, 0, 0, 0);
                            
                            ComponentList.Clear();
                            // The full game shows the completion screen after the last level and
                            // the normal win screen otherwise.
                            if (!Guide.IsTrialMode)
                            {
                                if (gameCompleted)
                                {
                                    MainMenu.FEstate = MenuController.FE_Substate.GameDone;
                                }
                                else
                                {
                                    MainMenu.FEstate = MenuController.FE_Substate.LV3WS;
                                   
                                }
                            }
                            else
                            {
                                // In trial mode, winning level 9 gives level 10, so level and
                                // levelProgress are forced back to 9, the maxima drop to 9 and 3,
                                // the previous substate is kept in FEoldState and the menu
                                // switches to the Advert screen.
                                MainMenu.FEstate = MenuController.FE_Substate.LV3WS;
                                
                                if (Guide.IsTrialMode)
                                {
                                    if (level > 9)
                                    {
                                        level = 9;
                                        levelProgress = 9;
                                        levelMaxSP = 9;
                                        levelMaxMP = 3;
                                        MainMenu.FEoldState = MainMenu.FEstate;
                                        state = GameState.Front_End;
                                        MainMenu.FEstate = MenuController.FE_Substate.Advert;
                                    }
                                    if (levelProgress > 9)
                                    {
                                        levelProgress = 9;
                                        level = 9;
                                        levelMaxSP = 9;
                                        levelMaxMP = 3;
                                        MainMenu.FEoldState = MainMenu.FEstate;
                                        state = GameState.Front_End;
                                        MainMenu.FEstate = MenuController.FE_Substate.Advert;
                                    }
                                }
                                
                            }
                            
                                // Clearing the flag lets saveProgress below write the new progress
                                // once.
                                hasSaved = false;
                            
                        }
                        // Runs every frame in this state; hasSaved stops repeat writes, and
                        // without a gamer or device it keeps driving storageSetup until saving
                        // succeeds.
                        saveProgress();
                        
                        oldState = state;
                        break;
                    }
                // Defeat keeps level unchanged, so the next attempt replays the same level after
                // the same teardown as a win.
                case GameState.SPlayerDS:
                    {
                        if (oldState != GameState.SPlayerDS)
                        {
                            WallDestroy();
                            foreach (DrawableGameComponent c in this.ComponentList)
                            {
                                c.Enabled = false;
                                c.Visible = false;
                                c.Dispose();
                                Components.Remove(c);
                            }
                            player1b.Vibration(player1b.Me, 0,0,0);
                            player2b.Vibration(player2b.Me, 0, 0, 0);
                            ComponentList.Clear();
                            MainMenu.FEstate = MenuController.FE_Substate.LV3DS;
                            

                        }

                        oldState = state;
                        break;
                    }
                // Multiplayer entry mirrors single player but always uses normal difficulty,
                // builds a multiplayer layout and keeps player 2 fully active with no press-start
                // prompt.
                case GameState.MPlayerIG:
                    {
                        if (oldState != GameState.MPlayerIG)
                        {
                            alphaRectCol.A = 255;
                            
                            difficulty = Difficulty.normal;
                            levelsetup.setuptiles(this, true);
                            defAmbUp = true;
                            defAmbientR = 0.025f;
                            defAmbientG = 0.025f;
                            defAmbientB = 0.025f;
                            defEmmissive.X = 0.025f;
                            defEmmissive.Y = 0.025f;
                            defEmmissive.Z = 0.025f;
                            Components.Add(player1b = new Player(this,playerIdentityA, 1));
                            ComponentList.Add(player1b);
                            Components.Add(player2b = new Player(this, playerIdentityB, 2));
                            ComponentList.Add(player2b);
                            player1b.position = NodesA[0].position;
                            player2b.position = NodesB[NodesB.Length - 1].position;
                            player2b.CPlayerNode = NodesB.Length - 1;
                            player2b.NPlayerNode = NodesB.Length - 1;
                            Background.Enabled = true;
                            updateBackdrop();
                            missiles = new Missile[numMissiles];

                            for (int mi = 0; mi < numMissiles; mi++)
                            {
                                missiles[mi] = new Missile(this);
                            }
                            soundClean();
                            IGcue = this.audioComponent.m_SoundBank.GetCue("Bullet_Trap_005");
                            IGcue.Play();


                        }
                        oldState = state;
                        
                            if (!Guide.IsVisible)
                            {
                                // updateMPIG does the input, death and result checks before the
                                // fade advances for this frame.
                                updateMPIG();
                                defAmbAdjust();
                                if (MainMenu.FEstate != MenuController.FE_Substate.LV3PS)
                                {
                                    foreach (Missile m in missiles)
                                    {
                                        m.Updatebullets();
                                    }
                                }
                            }
                            
                        
                        break;
                    }
                // When reached from checkMPLevelComplete, ComponentList has already been emptied,
                // so this loop finds nothing left and only the walls and vibration are handled.
                case GameState.MPlayer1W:
                    {
                        if (oldState != GameState.MPlayer1W)
                        {

                            WallDestroy();
                            foreach (DrawableGameComponent c in this.ComponentList)
                            {
                                c.Enabled = false;
                                c.Visible = false;
                                c.Dispose();
                                Components.Remove(c);
                            }
                            player1b.Vibration(player1b.Me, 0, 0, 0);
                            player2b.Vibration(player2b.Me, 0, 0, 0);
                            ComponentList.Clear();
                            // Counted once on entry because the entry block only runs on the first
                            // frame in this state.
                            P1Wins++;
                            MainMenu.FEstate = MenuController.FE_Substate.LV31W;
                            

                        }

                        oldState = state;
                        break;
                    }
                case GameState.MPlayer2W:
                    {
                        if (oldState != GameState.MPlayer2W)
                        {
                            WallDestroy();
                            
                            foreach (DrawableGameComponent c in this.ComponentList)
                            {
                                c.Enabled = false;
                                c.Visible = false;
                                c.Dispose();
                                Components.Remove(c);
                            }
                            player1b.Vibration(player1b.Me, 0, 0, 0);
                            player2b.Vibration(player2b.Me, 0, 0, 0);
                            ComponentList.Clear();
                            P2Wins++;
                            MainMenu.FEstate = MenuController.FE_Substate.LV32W;
                            

                        }

                        oldState = state;
                        break;
                    }
            }
            // Updates every enabled registered component after the state logic for this frame.
            base.Update(gameTime);
        }
        /// <summary>
        /// Chooses the backdrop and trail models for the current state; single-player levels cycle
        /// through five themes by level % 5 and also set defSpec, so level 1 gives the R set with
        /// red specular, level 7 (remainder 2) the B set with (0.3,0.3,0.95), and level 5 the E
        /// set.
        /// </summary>
        private void updateBackdrop()
        {
            if (state == GameState.Front_End)
            {
                BackdropPFX.model = modelDump.TrailE;
                Background.backDrop.model = modelDump.BackdropFarE;
            }
            else
            {
                if (state == GameState.SPlayerIG)
                {
                    // For positive levels the remainder is 0 to 4, so the default case is not
                    // reached.
                    int i = level % 5;
                    switch(i)
                    {
                        case 0:
                            {
                                BackdropPFX.model = modelDump.TrailE;
                                Background.backDrop.model = modelDump.BackdropFarE;
                                defSpec = new Vector3(0.2f, 0.9f, 0.2f);
                                break;
                            }
                        case 1:
                            {
                                BackdropPFX.model = modelDump.TrailR;
                                Background.backDrop.model = modelDump.BackdropFarR;
                                defSpec = new Vector3(0.95f,0.2f,0.2f);
                                break;
                            }
                        case 2:
                            {
                                BackdropPFX.model = modelDump.TrailB;
                                Background.backDrop.model = modelDump.BackdropFarB;
                                defSpec = new Vector3(0.3f, 0.3f, 0.95f);
                                break;
                            }
                        case 3:
                            {
                                BackdropPFX.model = modelDump.TrailD;
                                Background.backDrop.model = modelDump.BackdropFarW;
                                defSpec = new Vector3(0.6f,0.6f,0.6f);
                                break;
                            }
                        case 4:
                            {
                                BackdropPFX.model = modelDump.TrailP;
                                Background.backDrop.model = modelDump.BackdropFarP;
                                defSpec = new Vector3(0.75f,0.2f,0.75f);
                                break;
                            }
                        default:
                            {
                                //Shouldn't Go Here
                                break;
                            }
                    }
                }
                else
                {
                    if (state == GameState.MPlayerIG)
                    {
                        // Multiplayer cycles the same five backdrops by levelMP but leaves defSpec
                        // as it was.
                        switch (levelMP %5)
                        {
                            case 0:
                                {
                                    BackdropPFX.model = modelDump.TrailE;
                                    Background.backDrop.model = modelDump.BackdropFarE;
                                    break;
                                }
                            case 1:
                                {
                                    BackdropPFX.model = modelDump.TrailR;
                                    Background.backDrop.model = modelDump.BackdropFarR;
                                    break;
                                }
                            case 2:
                                {
                                    BackdropPFX.model = modelDump.TrailB;
                                    Background.backDrop.model = modelDump.BackdropFarB;
                                    break;
                                }
                            case 3:
                                {
                                    BackdropPFX.model = modelDump.TrailD;
                                    Background.backDrop.model = modelDump.BackdropFarW;
                                    break;
                                }
                            case 4:
                                {
                                    BackdropPFX.model = modelDump.TrailP;
                                    Background.backDrop.model = modelDump.BackdropFarP;
                                    break;
                                }
                            default:
                                {
                                    //SHouldn't Go Here
                                    break;
                                }
                    
                     }
                }
                }
            }



            
        }
        /// <summary>
        /// Removes music when not required
        /// </summary>
        /// <param name="Pcue"></param>
        /// <param name="stateA"></param>
        public void setupMusic(Cue Pcue, GameState stateA)
        {
            if (Pcue != null)
            {
                if (!Pcue.IsPlaying)
                {
                    if (state == stateA)
                    {
                        if (!Pcue.IsDisposed)
                        {
                            Pcue.Play();
                        }
                    }
                }
                else
                {
                    if (state != stateA)
                    {
                        Pcue.Stop(AudioStopOptions.Immediate);
                        Pcue.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Just checks no music is still playing
        /// </summary>
        public void soundClean()
        {
            if (FEcue != null)
            {
                if (!FEcue.IsDisposed)
                {
                    FEcue.Stop(AudioStopOptions.Immediate);
                    FEcue.Dispose();
                }
            }
            if (IGcue != null)
            {
                if (!IGcue.IsDisposed)
                {
                    IGcue.Stop(AudioStopOptions.Immediate);
                    IGcue.Dispose();
                }
            }
            
        }
        /// <summary>
        /// Separate controller harvesting call not used so properly.
        /// </summary>
        public void updateSplash()
        {
            gamePadState = GamePad.GetState(getCurrentPlayerIndex());
            if (gamePadState.Buttons.Start == ButtonState.Pressed)
            {
                if (OldgamePadState.Buttons.Start == ButtonState.Released)
                {
                    state = GameState.SPlayerIG;
                }
            }
            OldgamePadState = gamePadState;
        }
        #region player input calls
        /// <summary>
        /// A fresh Start press from player 1 toggles pause in either in-level state; only when
        /// player 1 did not just press Start is player 2's pad checked, and player 2 may only pause
        /// in multiplayer or in co-op single player.
        /// </summary>
        public void pauseCheck()
        {
            

            if (gamePadState.Buttons.Start == ButtonState.Pressed && OldgamePadState.Buttons.Start == ButtonState.Released)
            {
                    if (state == GameState.SPlayerIG || state == GameState.MPlayerIG)
                    {
                        // Pausing stops rumble on both players, switches the menu to LV3PS,
                        // disables the room and plays the select cue.
                        if (MainMenu.FEstate == MenuController.FE_Substate.NoMenu)
                        {
                            player1b.Vibration(player1b.Me, 0, 0, 0);
                            player2b.Vibration(player2b.Me, 0, 0, 0);
                            MainMenu.FEstate = MenuController.FE_Substate.LV3PS;
                            Background.Enabled = false;
                            audioComponent.PlayCue("FE_select_01");
                        }
                        else
                        {
                            // Resuming resets both menu substates to NoMenu and re-enables every
                            // level component, then switches player 2 back off in single player
                            // without co-op, since the loop would otherwise wake it.
                            MainMenu.FEstate = MenuController.FE_Substate.NoMenu;
                            MainMenu.FEoldState = MenuController.FE_Substate.NoMenu;
                            // The loop variable is gameComponent, so every entry in ComponentList
                            // must be a gameComponent or the cast throws.
                            foreach (gameComponent c in ComponentList)
                            {
                                c.Enabled = true;
                            }
                            if (!CoOp && state == GameState.SPlayerIG)
                            {
                                player2b.Enabled = false;
                            }
                            Background.Enabled = true;
                        }
                    }
            }
            else
            {
                if (gamePadState2.Buttons.Start == ButtonState.Pressed)
                {
                    if (OldgamePadState2.Buttons.Start == ButtonState.Released)
                    {
                        if ((state == GameState.SPlayerIG && CoOp) || (state == GameState.MPlayerIG))
                        {
                            if (MainMenu.FEstate == MenuController.FE_Substate.NoMenu)
                            {

                                player1b.Vibration(player1b.Me, 0, 0, 0);
                                player2b.Vibration(player2b.Me, 0, 0, 0);
                                MainMenu.FEstate = MenuController.FE_Substate.LV3PS;
                                Background.Enabled = false;
                                audioComponent.PlayCue("FE_select_01");
                            }
                            else
                            {
                                MainMenu.FEstate = MenuController.FE_Substate.NoMenu;
                                MainMenu.FEoldState = MenuController.FE_Substate.NoMenu;
                                foreach (gameComponent c in ComponentList)
                                {
                                    c.Enabled = true;
                                }

                                Background.Enabled = true;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Works in two phases: while activePlayer2 is -1 it scans pads 0 to 3, skipping
        /// activePlayer, and the first pad holding Start becomes activePlayer2 and activates co-op
        /// at once; later it needs a fresh Start press on that pad during an unpaused single-player
        /// level without co-op. Example: activePlayer 0 and pad 2 holding Start gives activePlayer2
        /// = 2.
        /// </summary>
        public void ActivateCoOp()
        {
            bool CanActivate = false;

            if (activePlayer2 == -1)
            {
                for (int z = 0; z < 4; z++)
                {
                    if (z != activePlayer)
                    {
                        bool case0 = false;
                        GamePadState playerState = new GamePadState();
                        switch (z)
                        {
                            case 0:
                                {
                                    playerState = GamePad.GetState(PlayerIndex.One);
                                    break;
                                }
                            case 1:
                                {
                                    playerState = GamePad.GetState(PlayerIndex.Two);
                                    break;
                                }
                            case 2:
                                {
                                    playerState = GamePad.GetState(PlayerIndex.Three);
                                    break;
                                }
                            case 3:
                                {
                                    playerState = GamePad.GetState(PlayerIndex.Four);
                                    break;
                                }
                            // z only runs from 0 to 3, so this branch is not reached.
                            default:
                                {
                                    playerState = GamePad.GetState(PlayerIndex.Four);
                                    break;
                                }
                        }
                        if (playerState.Buttons.Start == ButtonState.Pressed)
                        {
                            case0 = true;
                        }
                        if (case0)
                        {
                            activePlayer2 = z;
                            CanActivate = true;
                            // Stops at the first pad found, so a lower-numbered pad wins when
                            // several hold Start.
                            break;
                        }

                    }
                }
            }
            else
            {
                if (gamePadState2.Buttons.Start == ButtonState.Pressed)
                {
                    if (OldgamePadState2.Buttons.Start == ButtonState.Released)
                    {
                        if (!CoOp)
                        {
                            if (state == GameState.SPlayerIG)
                            {
                                if (MainMenu.FEstate != MenuController.FE_Substate.LV3PS)
                                {
                                    CanActivate = true;
                                }
                            }
                        }
                    }
                }
            }
            // Switches player 2 and its shield, turret and health bar on, hides the press-start
            // prompt and records co-op; P2PS must be non-null whenever this runs.
            if (CanActivate)
            {
                player2b.Enabled = true;
                player2b.alive = true;
                player2b.Visible = true;
                player2b.shieldb.Enabled = true;
                player2b.shieldb.Visible = true;
                player2b.turret.Enabled = true;
                player2b.turret.Visible = true;
                player2b.HealthBar.Enabled = true;
                player2b.HealthBar.Visible = true;
                P2PS.Visible = false;
                CoOp = true;
            }
        }
        #endregion
        /// <summary>
        /// The order is fixed: read both pads, apply deaths, test for a win, test for a loss,
        /// handle pause and co-op joining, advance explosions, and only then store the old pad
        /// states, so every edge check this frame compares against the previous frame.
        /// </summary>
        public void updateSPIG()
        {
            gamePadState = GamePad.GetState(getCurrentPlayerIndex());
            gamePadState2 = GamePad.GetState(getCurrentPlayerIndex2());
            playerdead();
            checkLevelComplete();
            checkLevelFail();
            pauseCheck();
            ActivateCoOp();
            // An explosion keeps its alive flag after the counter runs out, but without count it
            // gets no more updates here.
            if (boom1.alive)
            {
                if (boom1Count > 0)
                {
                    boom1Count--;
                    boom1.particleUpdate();
                }
            }
            if (boom2.alive)
            {
                if (boom2Count > 0)
                {
                    boom2Count--;
                    boom2.particleUpdate();
                }
            }



            OldgamePadState = gamePadState;
            OldgamePadState2 = gamePadState2;
        }
        /// <summary>
        /// The multiplayer frame uses the same order without the loss test or co-op joining, since
        /// checkMPLevelComplete decides the result.
        /// </summary>
        public void updateMPIG()
        {
            gamePadState = GamePad.GetState(getCurrentPlayerIndex());
            gamePadState2 = GamePad.GetState(getCurrentPlayerIndex2());
            playerdead();
            checkMPLevelComplete();
            pauseCheck();
            if (boom1.alive)
            {
                if (boom1Count > 0)
                {
                    boom1Count--;
                    boom1.particleUpdate();
                }
            }
            if (boom2.alive)
            {
                if (boom2Count > 0)
                {
                    boom2Count--;
                    boom2.particleUpdate();
                }
            }

            OldgamePadState = gamePadState;
            OldgamePadState2 = gamePadState2;
        }
        /// <summary>
        /// Called before each level teardown so no wall collision box stays in the play area.
        /// </summary>
        public void WallDestroy()
        {
            WallDestroyB(TopWall);
            WallDestroyB(BottomWall);
            WallDestroyB(LeftWall);
            WallDestroyB(RightWall);

        }
        /// <summary>
        /// Shrinks the box to a 10-unit cube between -2010 and -2000 on every axis, far from the
        /// origin; null walls are skipped.
        /// </summary>
        private void WallDestroyB(Block_Basic wall)
        {
            if (wall != null)
            {
                wall.ColBox.Min.X = -2010;
                wall.ColBox.Min.Y = -2010;
                wall.ColBox.Min.Z = -2010;
                wall.ColBox.Max.X = -2000;
                wall.ColBox.Max.Y = -2000;
                wall.ColBox.Max.Z = -2000;
            }
        }
        /// <summary>
        /// Ignores the missile when its flag equals the player's playerdata, makes two cheap axis
        /// comparisons, then confirms with the sphere test; a hit turns the missile into an
        /// explosion, retires it, clears its flag, subtracts health, plays the hit cue and rumbles
        /// the pad.
        /// </summary>
        public void Testcollision(Missile missile, Player player)
        {
            
            if (missile.flag != player.playerdata)
            {
                if ((missile.position.X - player.position.X) < player.colSphere.Radius + missile.colSphere.Radius)//X distance
                {
                    if ((missile.position.Z - player.position.Z) < player.colSphere.Radius + missile.colSphere.Radius)//Z Distance
                    {

                        if (player.colSphere.Intersects(missile.colSphere))
                        {
                            // Clearing flag to 0 and alive to false means the same missile cannot
                            // be counted again on later frames.
                            missile.boom.Type = 1;
                            missile.boom.alive = true;
                            missile.alive = false;
                            missile.flag = 0;
                            // Damage per hit, given as bulletTeam different from playerdata /
                            // same: easy 5/5 for types 4 to 6 and 3/2 otherwise; normal 10/10 and
                            // 5/5; hard 20/30 and 10/15. Example: on hard, a type 5 missile whose
                            // bulletTeam equals the player's playerdata takes 30.
                            if (difficulty == Difficulty.easy)
                            {
                                if (missile.bulletType == 4 || missile.bulletType == 5 || missile.bulletType == 6)
                                {
                                    if (missile.bulletTeam != player.playerdata)
                                    {
                                        player.health -= 5;
                                    }
                                    else
                                    {
                                        player.health -= 5;
                                    }
                                }
                                else
                                {
                                    if (missile.bulletTeam != player.playerdata)
                                    {
                                        player.health -= 3;
                                    }
                                    else
                                    {
                                        player.health -= 2;
                                    }
                                }
                            }
                            else
                            {
                                if (difficulty == Difficulty.normal)
                                {
                                    if (missile.bulletType == 4 || missile.bulletType == 5 || missile.bulletType == 6)
                                    {
                                        if (missile.bulletTeam != player.playerdata)
                                        {
                                            player.health -= 10;
                                        }
                                        else
                                        {
                                            player.health -= 10;
                                        }
                                    }
                                    else
                                    {
                                        if (missile.bulletTeam != player.playerdata)
                                        {
                                            player.health -= 5;
                                        }
                                        else
                                        {
                                            player.health -= 5;
                                        }
                                    }
                                }
                                else
                                {
                                    if (difficulty == Difficulty.hard)
                                    {
                                        if (missile.bulletType == 4 || missile.bulletType == 5 || missile.bulletType == 6)
                                        {
                                            if (missile.bulletTeam != player.playerdata)
                                            {
                                                player.health -= 20;
                                            }
                                            else
                                            {
                                                player.health -= 30;
                                            }
                                        }
                                        else
                                        {
                                            if (missile.bulletTeam != player.playerdata)
                                            {
                                                player.health -= 10;
                                            }
                                            else
                                            {
                                                player.health -= 15;
                                            }
                                        }
                                    }
                                }
                            }
                            audioComponent.PlayCue("Bullet_Hit");
                            // Full-strength rumble on both motors; the last argument 15 is passed
                            // through to Player.Vibration.
                            player.Vibration(player.Me, 1, 1, 15);

                        }
                    }
                }
            }
            
        }
        /// <summary>
        /// Only missiles with bulletTeam 0 or 9 damage enemies; each live enemy inside the sphere
        /// test has its previous health kept in Ohealth, loses 10 for types 4 to 6 or 5 otherwise,
        /// and gets hitCounter set to 5.
        /// </summary>
        public void TestcollisionE(Missile missile, Node_Enemy[] ENodes)
        {
            foreach (Node_Enemy node in ENodes)
            {
                // Null node entries and null enemy slots are skipped, so the arrays may be partly
                // empty.
                if (node != null)
                {
                    foreach (Enemy_Basic enemy in node.Enemies)
                    {
                        if (enemy != null)
                        {
                            if (enemy.alive)
                            {
                                if (missile.bulletTeam == 0 || missile.bulletTeam == 9)
                                {

                                    if ((missile.position.X - enemy.position.X) < enemy.colSphere.Radius + missile.colSphere.Radius)//X distance
                                    {
                                        if ((missile.position.Z - enemy.position.Z) < enemy.colSphere.Radius + missile.colSphere.Radius)//Z Distance
                                        {

                                            if (missile.colSphere.Intersects(enemy.colSphere))
                                            {
                                                missile.boom.Type = 1;
                                                missile.boom.alive = true;
                                                missile.alive = false;
                                                missile.flag = 0;
                                                enemy.Ohealth = enemy.health;
                                                if (missile.bulletType == 4 || missile.bulletType == 5 || missile.bulletType == 6)
                                                {
                                                    enemy.health -= 10;
                                                }
                                                else
                                                {
                                                    enemy.health -= 5;
                                                }
                                                audioComponent.PlayCue("Bullet_Hit");
                                                enemy.hitCounter = 5;
                                            }
                                        }
                                    }

                                }
                            }
                            
                        }
                    }
                }
            }
            
        }
        /// <summary>
        /// Uses a fixed 5-unit pickup margin in the axis pre-check; the array must not contain
        /// nulls because each entry's alive flag is read directly.
        /// </summary>
        public void TestcollisionP(Player player, Pickup[] pickup)
        {
            foreach (Pickup pick in pickup)
            {



                if (pick.alive)
                {

                    if ((pick.position.X - player.position.X) < player.colSphere.Radius + 5)//X distance
                    {
                        if ((pick.position.Z - player.position.Z) < player.colSphere.Radius + 5)//Z Distance
                        {
                            if (player.colSphere.Intersects(pick.colSphere))
                            {
                                // The pickup's effect is switched off on touch even by a dead
                                // player, but only a living player collects it.
                                pick.PUPOP.alive = false;
                                if (player.alive)
                                {
                                    // A PickupID of 0 forwards the PUSubID instead: PickupID 0
                                    // with PUSubID 3 calls PickUpRecieve(3), while PickupID 2
                                    // calls PickUpRecieve(2).
                                    if (pick.PickupID == 0)
                                    {
                                        player.PickUpRecieve(pick.PUSubID);
                                    }
                                    else
                                    {
                                        player.PickUpRecieve(pick.PickupID);
                                    }
                                    pick.alive = false;
                                    player.counter = 0;
                                    audioComponent.PlayCue("pickup_01");
                                }
                            }
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Runs every in-level frame: any player with health below 1 is marked dead, stops
        /// rumbling, gets a zero-radius collision sphere at (0,0,5000) and is disabled.
        /// </summary>
        public void playerdead()
        {
            if (player1b.health < 1)
            {
                player1b.alive = false;
                player1b.Vibration(player1b.Me, 0, 0, 0);
                player1b.colSphere.Radius = 0;
                player1b.colSphere.Center = new Vector3(0, 0, 5000);
                player1b.Enabled = false;
                // Ohealth works as a one-shot latch: it is set to -1 after the first trigger, so
                // the explosion is armed once per death rather than every frame.
                if (player1b.health < 1 && player1b.Ohealth >= 0)
                {
                    player1b.Ohealth = -1;
                    boom1Count = 20;
                    // The explosion starts at the turret position and reuses the player's own
                    // emitter.
                    boom1.position = player1b.turret.position;
                    boom1.Type = 1;
                    boom1.alive = true;
                }
            }
            if (player2b.health < 1)
            {
                player2b.alive = false;
                player2b.Vibration(player2b.Me, 0, 0, 0);
                player2b.colSphere.Radius = 0;
                player2b.colSphere.Center = new Vector3(0, 0, 5000);
                player2b.Enabled = false;
                if (player2b.health < 1 && player2b.Ohealth >= 0)
                {
                    player2b.Ohealth = -1;
                    boom2Count = 20;
                    boom2.position = player2b.turret.position;
                    boom2.Type = 1;
                    boom2.alive = true;
                }
            }
        }
        /// <summary>
        /// Picks the path by team: team 1 walks NodesA with numNodesA, team 2 walks NodesB with
        /// numNodesB; a fresh right-shoulder press heads to the next node and a fresh left-shoulder
        /// press to the previous one.
        /// </summary>
        public void UpdatePlayerPos(Player player, GamePadState gamePadState, GamePadState OldgamePadState)
        {
            #region PlayerA
            if (player.team == 1)
            {
                if (!player.moving)
                {
                    // Holding both shoulders together is ignored, so only one direction can start
                    // a move in a frame.
                    if (!(gamePadState.Buttons.RightShoulder == ButtonState.Pressed && gamePadState.Buttons.LeftShoulder == ButtonState.Pressed))
                    {
                        if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed)
                        {
                            if (OldgamePadState.Buttons.RightShoulder == ButtonState.Released)
                            {
                                // Relies on CPlayerNode and NPlayerNode being equal while idle,
                                // since the bound is checked on one and the step is applied to the
                                // other.
                                if (player.CPlayerNode >= 0 && player.CPlayerNode < numNodesA - 1)
                                {
                                    audioComponent.PlayCue("PNode_move_01");
                                    player.NPlayerNode = player.NPlayerNode + 1;
                                    // Velocity is the unit direction to the target node times 8;
                                    // CPlayerNode is set to the target at once, so the player
                                    // counts as on that node while still travelling.
                                    player.velocity = Vector3.Normalize(NodesA[player.NPlayerNode].position - player.position) * 8f;
                                    player.moving = true;
                                    player.CPlayerNode = player.NPlayerNode;
                                }
                                else
                                {
                                    // With NodeLoop at 1 the last node wraps to the first:
                                    // numNodesA = 6 and CPlayerNode = 5 gives a move to node 0.
                                    if (player.CPlayerNode == numNodesA - 1 && NodeLoop == 1)
                                    {
                                        audioComponent.PlayCue("PNode_move_01");
                                        player.NPlayerNode = 0;
                                        player.velocity = Vector3.Normalize(NodesA[player.NPlayerNode].position - player.position) * 8f;
                                        player.moving = true;
                                        player.CPlayerNode = player.NPlayerNode;
                                    }
                                }
                            }
                        }
                        if (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
                        {
                            if (OldgamePadState.Buttons.LeftShoulder == ButtonState.Released)
                            {
                                if (player.CPlayerNode >= 1 && player.CPlayerNode < numNodesA)
                                {
                                    audioComponent.PlayCue("PNode_move_01");
                                    player.NPlayerNode = player.NPlayerNode - 1;

                                    player.velocity = Vector3.Normalize(NodesA[player.NPlayerNode].position - player.position) * 8f;
                                    player.moving = true;
                                    player.CPlayerNode = player.NPlayerNode;
                                }
                                else
                                {
                                    // Wrapping backwards goes from node 0 to numNodesA - 1.
                                    if (player.CPlayerNode == 0 && NodeLoop == 1)
                                    {
                                        audioComponent.PlayCue("PNode_move_01");
                                        player.NPlayerNode = numNodesA - 1;

                                        player.velocity = Vector3.Normalize(NodesA[player.NPlayerNode].position - player.position) * 8f;
                                        player.moving = true;
                                        player.CPlayerNode = player.NPlayerNode;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // While moving, the player snaps onto the target once both X and Z are
                    // strictly within 5 units of it; Y is left unchanged.
                    float ReCX = player.position.X - NodesA[player.NPlayerNode].position.X;
                    float ReCZ = player.position.Z - NodesA[player.NPlayerNode].position.Z;
                    if ((ReCX < 5 && ReCZ < 5) && (ReCX > -5 && ReCZ > -5))
                    {
                        player.position.X = NodesA[player.NPlayerNode].position.X;
                        player.position.Z = NodesA[player.NPlayerNode].position.Z;
                        player.moving = false;
                    }
                }
            }

            #endregion
            #region Player B
            if (player.team == 2)
            {
                if (!player.moving)
                {
                    if (!(gamePadState.Buttons.RightShoulder == ButtonState.Pressed && gamePadState.Buttons.LeftShoulder == ButtonState.Pressed))
                    {
                        if (gamePadState.Buttons.RightShoulder == ButtonState.Pressed)
                        {
                            if (OldgamePadState.Buttons.RightShoulder == ButtonState.Released)
                            {
                                if (player.CPlayerNode >= 0 && player.CPlayerNode < numNodesB - 1)
                                {
                                    audioComponent.PlayCue("PNode_move_01");
                                    player.NPlayerNode = player.NPlayerNode + 1;
                                    player.velocity = Vector3.Normalize(NodesB[player.NPlayerNode].position - player.position) * 8f;
                                    player.moving = true;
                                    player.CPlayerNode = player.NPlayerNode;
                                }
                                else
                                {
                                    if (player.CPlayerNode == numNodesB - 1 && NodeLoop == 1)
                                    {
                                        audioComponent.PlayCue("PNode_move_01");
                                        player.NPlayerNode = 0;
                                        player.velocity = Vector3.Normalize(NodesB[player.NPlayerNode].position - player.position) * 8f;
                                        player.moving = true;
                                        player.CPlayerNode = player.NPlayerNode;
                                    }
                                }
                            }
                        }
                        if (gamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
                        {
                            if (OldgamePadState.Buttons.LeftShoulder == ButtonState.Released)
                            {
                                if (player.CPlayerNode >= 1 && player.CPlayerNode < numNodesB)
                                {
                                    audioComponent.PlayCue("PNode_move_01");
                                    player.NPlayerNode = player.NPlayerNode - 1;

                                    player.velocity = Vector3.Normalize(NodesB[player.NPlayerNode].position - player.position) * 8f;
                                    player.moving = true;
                                    player.CPlayerNode = player.NPlayerNode;
                                }
                                else
                                {
                                    if (player.CPlayerNode == 0 && NodeLoop == 1)
                                    {
                                        audioComponent.PlayCue("PNode_move_01");
                                        player.NPlayerNode = numNodesB - 1;

                                        player.velocity = Vector3.Normalize(NodesB[player.NPlayerNode].position - player.position) * 8f;
                                        player.moving = true;
                                        player.CPlayerNode = player.NPlayerNode;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    float ReCX = player.position.X - NodesB[player.NPlayerNode].position.X;
                    float ReCZ = player.position.Z - NodesB[player.NPlayerNode].position.Z;
                    if ((ReCX < 5 && ReCZ < 5) && (ReCX > -5 && ReCZ > -5))
                    {
                        player.position.X = NodesB[player.NPlayerNode].position.X;
                        player.position.Z = NodesB[player.NPlayerNode].position.Z;
                        player.moving = false;
                    }
                }
            }

            #endregion
        }
        /// <summary>
        /// Counts enemy nodes with no enemies left; on the frame the count reaches numOfEnemyNodes,
        /// levelEndDelay grows by one, and after more than 120 such frames music stops, every
        /// missile is retired and disposed, both explosions end, the victory cue plays and the
        /// state becomes SPlayerWS.
        /// </summary>
        public void checkLevelComplete()
        {
            int i = 0;
            foreach (Node_Enemy el in ENodes)
            {
                if (el != null)
                {
                    if (el.numELeft == 0)
                    {
                        i++;

                        // The count passes numOfEnemyNodes at most once per call, so the delay
                        // advances once per frame; with 3 cleared nodes the switch happens on the
                        // 121st frame.
                        if (i == numOfEnemyNodes)
                        {
                            
                            levelEndDelay++;
                            if (levelEndDelay > 120)
                            {
                                
                                soundClean();
                                for (int m = 0; m < numMissiles; m++)
                                {
                                    missiles[m].alive = false;
                                    missiles[m].Enabled = false;
                                    missiles[m].Dispose();
                                }
                                boom1.alive = false;
                                boom2.alive = false;
                                audioComponent.PlayCue("FE_Victory");
                                state = GameState.SPlayerWS;
                                levelEndDelay = 0;
                                
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// With co-op both players must be at 0 health or below, otherwise only player 1; the same
        /// 120-frame delay then retires missiles, plays the defeat cue and moves to SPlayerDS.
        /// </summary>
        public void checkLevelFail()
        {
            if (CoOp)
            {
                if (player1b.health <= 0 && player2b.health <= 0)
                {
                    levelEndDelay++;
                    if (levelEndDelay > 120)
                    {
                        
                        soundClean();
                        for (int m = 0; m < numMissiles; m++)
                        {
                            missiles[m].alive = false;
                            missiles[m].Enabled = false;
                            missiles[m].Dispose();
                        }
                        boom1.alive = false;
                        boom2.alive = false;
                        audioComponent.PlayCue("FE_Defeat");
                        state = GameState.SPlayerDS;
                        levelEndDelay = 0;
                        
                    }
                }
            }
            else
            {
                if (player1b.health <= 0)
                {
                    levelEndDelay++;
                    if (levelEndDelay > 120)
                    {
                        
                        soundClean();

                        for (int m = 0; m < numMissiles; m++)
                        {
                            missiles[m].alive = false;
                            missiles[m].Enabled = false;
                            missiles[m].Dispose();
                        }
                        boom1.alive = false;
                        boom2.alive = false;
                        audioComponent.PlayCue("FE_Defeat");
                        state = GameState.SPlayerDS;
                        levelEndDelay = 0;
                        
                    }
                }
            }
        }
        /// <summary>
        /// From the first frame either player is dead, every level component is disabled, which
        /// freezes play while the delay runs; after 120 frames the components are hidden and
        /// removed from Components (not disposed here) and the list is cleared before the result
        /// state is chosen.
        /// </summary>
        public void checkMPLevelComplete()
        {
            //Only proceeds once one of the players is dead
            if (!player1b.alive || !player2b.alive)
            {
                foreach (DrawableGameComponent c in ComponentList)
                {
                    c.Enabled = false;
                }
                levelEndDelay++;
                if (levelEndDelay > 120)
                {
                    foreach (DrawableGameComponent c in ComponentList)
                    {
                        c.Visible = false;
                        Components.Remove(c);
                    }
                    ComponentList.Clear();
                    // Player 2 is checked first, so if both die in the same frame the round is
                    // counted as a player 1 win.
                    if (!player2b.alive)//Player1 Win
                    {
                        soundClean();
                        for (int m = 0; m < numMissiles; m++)
                        {
                            missiles[m].alive = false;
                            missiles[m].Enabled = false;
                            missiles[m].Dispose();
                        }
                        boom1.alive = false;
                        boom2.alive = false;
                        audioComponent.PlayCue("FE_Victory");
                        state = GameState.MPlayer1W;
                    }
                    else
                    {
                        if (!player1b.alive)//Player2 Win
                        {
                            soundClean();
                            for (int m = 0; m < numMissiles; m++)
                            {
                                missiles[m].alive = false;
                                missiles[m].Enabled = false;
                                missiles[m].Dispose();
                            }
                            boom1.alive = false;
                            boom2.alive = false;
                            audioComponent.PlayCue("FE_Victory");
                            state = GameState.MPlayer2W;
                        }
                    }
                    // Reset after the result is chosen so the next round starts its delay from
                    // zero.
                    levelEndDelay = 0;
                    
                }
            }
        }
        #region draw calls
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
            // The node arrays stay null until a level has been built; every element they hold must
            // be non-null.
            if (NodesA != null)
            {
                foreach (gameComponent node in NodesA)
                {
                    if(node.Visible)
                         DrawGameComponent(node);
                }
            }
            if (NodesB != null)
            {
                foreach (gameComponent node in NodesB)
                {
                    if(node.Visible)
                        DrawGameComponent(node);
                }
            }
            
            // Blending is switched on before base.Draw so registered components start from a
            // blended state unless their own draw sets otherwise.
            graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
        
            if (P2PS != null)
            {
                if (P2PS.Visible)
                {
                   
                    DrawGameComponentFE(P2PS);
                
                }
            }

            base.Draw(gameTime);
            // Drawn while the counter is above 1, with the depth buffer off so particles are not
            // hidden by the level, and re-enabled right after.
            if (boom1.alive)
            {
                if (boom1Count > 1)
                {
                    graphics.GraphicsDevice.RenderState.DepthBufferEnable = false;
                    for (int mb = 0; mb < boom1.NumParticles; mb++)
                    {
                        if (boom1.particle[mb].alive)
                        {
                            // The emitter's position is overwritten with each live particle's
                            // position in turn, so after the loop it holds the last live
                            // particle's position.
                            boom1.position = boom1.particle[mb].position;
                            DrawExplosion(ref boom1.particle[mb], boom1);
                        }
                    }
                    graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
                }
            }
            if (boom2.alive)
            {
                if (boom2Count > 1)
                {
                    graphics.GraphicsDevice.RenderState.DepthBufferEnable = false;
                    for (int mb = 0; mb < boom2.NumParticles; mb++)
                    {
                        if (boom2.particle[mb].alive)
                        {
                            boom2.position = boom2.particle[mb].position;
                            DrawExplosion(ref boom2.particle[mb], boom2);
                        }
                    }
                    graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
                }
            }
            
            if (state == GameState.SPlayerIG || state == GameState.MPlayerIG)
            {
                DrawBullets();
            }
            // The overlay uses the default SpriteBatch state and is skipped once alpha reaches 0.
            if (state == GameState.SPlayerIG || state == GameState.MPlayerIG)
            {
                if (alphaRectCol.A > 0)
                {
                    spriteBatch.Begin();
                    spriteBatch.Draw(alphaRectTex, alphaRect, alphaRectCol);
                    spriteBatch.End();
                }
            }
            if (state == GameState.SPlayerIG)
            {
                if (alphaRectCol.A > 0)
                {
                    // Projects MainMenu.textposSP to the screen, then centres the name by
                    // subtracting half its measured width; the Y coordinate is fixed at 150
                    // because Vector3.Zero.Y is 0.
                    MainMenu.screenPos3D = graphics.GraphicsDevice.Viewport.Project(MainMenu.textposSP,
                    camera.projection, camera.view, Matrix.Identity);
                    MainMenu.MoveAdjust2D = font.MeasureString(LevelNmsSP[level - 1]);
                    DrawString(LevelNmsSP[level - 1], MainMenu.textCol,
                    MainMenu.screenPos3D.X - MainMenu.MoveAdjust2D.X / 2, Vector3.Zero.Y + 150);
                }
            }
        }
        /// <summary>
        /// Decides which bullets to draw for in game presentation
        /// </summary>
        public void DrawBullets()
        {
            if (state == GameState.SPlayerIG || state == GameState.MPlayerIG)
            {
                if (MainMenu.FEstate == MenuController.FE_Substate.NoMenu)
                {
                    if (missiles != null)
                    {
                        for (int ms = 0; ms < 11; ms++)
                        {
                            for (int ms2 = 0; ms2 < 256; ms2++)
                            {
                                bullets[ms][ms2].hidden = true;
                            }
                        }
                        // s counts alive missiles and is the slot index used in whichever texture
                        // group is chosen, so each alive missile gets its own slot number across
                        // all groups.
                        int s = 0;
                        foreach (Missile m in missiles)
                        {
                            if (m != null)
                            {
                                if (m.alive)
                                {
                                    int g = 0;
                                    // bulletTeam 0: types 1 to 3 use group 0, type 4 group 9, type
                                    // 5 group 4, type 6 group 7, type 7 group 3; types 4 and 6 are
                                    // 16x16 half-size, the rest 16x8.
                                    if (m.bulletTeam == 0)
                                    {
                                        switch (m.bulletType)
                                        {
                                            case (1):
                                                {
                                                    g = 0;
                                                    bullets[g][s].halfWidth = 16;
                                                    bullets[g][s].halfHeight = 8;
                                                break;
                                                }
                                            case (2):
                                                {
                                                    g = 0;
                                                    bullets[g][s].halfWidth = 16;
                                                    bullets[g][s].halfHeight = 8;
                                                break;
                                                }
                                            case (3):
                                                {
                                                    g = 0;
                                                    bullets[g][s].halfWidth = 16;
                                                    bullets[g][s].halfHeight = 8;
                                                break;
                                                }
                                            case (4):
                                                {
                                                    g = 9;
                                                    bullets[g][s].halfWidth = 16;
                                                    bullets[g][s].halfHeight = 16;
                                                break;
                                                }
                                            case (5):
                                                {
                                                    g = 4;
                                                    bullets[g][s].halfWidth = 16;
                                                    bullets[g][s].halfHeight = 8;
                                                break;
                                                }
                                            case (6):
                                                {
                                                    g = 7;
                                                    bullets[g][s].halfWidth = 16;
                                                    bullets[g][s].halfHeight = 16;
                                                break;
                                                }
                                            //Our wall Bullets
                                            case (7):
                                                {
                                                    g = 3;
                                                    bullets[g][s].halfWidth = 16;
                                                    bullets[g][s].halfHeight = 8;
                                                        break;
                                                }
                                                    
                                            // Any other type leaves g at 0 and keeps whatever size
                                            // slot s in group 0 already had.
                                            default:
                                                {
                                                //shouldn't go here
                                                break;
                                                }

                                        }
                                    }
                                    else
                                    {
                                        // bulletTeam 9: types 1 to 3 use group 1, type 4 group 10,
                                        // type 5 group 5, type 6 group 8, type 7 group 3. Example:
                                        // a team 9 type 4 missile in slot 12 shows quad
                                        // bullets[10][12] at 16x16.
                                        if (m.bulletTeam == 9)
                                        {
                                            switch (m.bulletType)
                                            {
                                                case (1):
                                                    {
                                                        g = 1;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                case (2):
                                                    {
                                                        g = 1;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                case (3):
                                                    {
                                                        g = 1;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                case (4):
                                                    {
                                                        g = 10;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 16;
                                                        break;
                                                    }
                                                case (5):
                                                    {
                                                        g = 5;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                case (6):
                                                    {
                                                        g = 8;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 16;
                                                        break;
                                                    }
                                                case (7):
                                                    {
                                                        g = 3;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        //shouldn't go here
                                                        break;
                                                    }

                                            }
                                        }
                                        else
                                        {
                                            // Any other team: types 1 to 3 use group 2, type 4
                                            // group 7, type 5 group 6, type 6 group 8, type 7
                                            // group 3; there is no default case, so an unknown
                                            // type also falls back to group 0.
                                            switch (m.bulletType)
                                            {
                                                case (1):
                                                    {
                                                        g = 2;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                case (2):
                                                    {
                                                        g = 2;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                case (3):
                                                    {
                                                        g = 2;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                case (4):
                                                    {
                                                        g = 7;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 16;
                                                        break;
                                                    }
                                                case (5):
                                                    {
                                                        g = 6;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                case (6):
                                                    {
                                                        g = 8;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 16;
                                                        break;
                                                    }
                                                case (7):
                                                    {
                                                        g = 3;
                                                        bullets[g][s].halfWidth = 16;
                                                        bullets[g][s].halfHeight = 8;
                                                        break;
                                                    }
                                                    

                                            }
                                        }
                                    }
                                    bullets[g][s].hidden = false;
                                    
                                    bullets[g][s].position = m.position;
                                    // Only the yaw of the missile is used, since the quads are
                                    // flat billboards.
                                    bullets[g][s].rotation = m.rotation.Y;


                                    s++;
                                }
                                // Sits outside the alive check, so every non-null missile, alive
                                // or not, draws its particles until 20 alive missiles have been
                                // placed; after that no more particle draws happen this frame.
                                if (s < 20)
                                {
                                    m.Drawbulletparticles();
                                }
                            }
                        }
                    }
                }
            }
            // Quads are drawn without depth testing and the depth buffer is switched back on
            // afterwards for later draws.
            graphics.GraphicsDevice.RenderState.DepthBufferEnable = false;
            quadManager.DrawQuads();
            graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
        }
        /// <summary>
        /// A unique draw call for Missiles mostly redundant now. 
        /// </summary>
        /// <param name="playerc"></param>
        
        public void DrawGameComponentMSL(gameComponent playerc)
        {
            if (playerc.model != null)
            {
                foreach (ModelMesh mesh in playerc.model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        // Render states are set inside the effect loop and left as they are on
                        // return.
                        graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                        graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                        graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

                        // Change the diffuse and direction of the 3 lights in our model.
                        effect.AmbientLightColor = defEmmissive;
                        effect.DiffuseColor = Vector3.One;
                        effect.SpecularColor = Vector3.Zero;

                        // Enable texturing, since our model has a texture on it.
                        effect.TextureEnabled = true;
                        effect.EnableDefaultLighting();
                        
                        effect.PreferPerPixelLighting = true;
                        

                        // Set up matrices.
                        effect.World = Matrix.CreateFromYawPitchRoll(
                        
                           playerc.rotation.Y, playerc.rotation.X, playerc.rotation.Z) *
                            Matrix.CreateScale(playerc.scale) *
                            Matrix.CreateTranslation(playerc.position);


                        effect.Projection = camera.projection;
                        effect.View = camera.view;


                    }

                    mesh.Draw();
                }
            }
        }
        /// <summary>
        /// A unique draw call for Explosions
        /// </summary>
        /// 
        public void DrawExplosion(ref Particle particle, Explosion Emmiter)
        {
            foreach (ModelMesh mesh in Emmiter.model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                    graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                    graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
                    graphics.GraphicsDevice.RenderState.BlendFunction = BlendFunction.Add;

                    // Change the diffuse and direction of the 3 lights in our model.
                    effect.AmbientLightColor = Vector3.One;
                    effect.DiffuseColor = Vector3.One;
                    effect.SpecularColor = FESpec;

                    effect.EnableDefaultLighting();

                    effect.PreferPerPixelLighting = true;


                    // Set up matrices.
                    effect.World = Matrix.CreateFromYawPitchRoll(

                        particle.rotation.Y, particle.rotation.X, particle.rotation.Z) *
                        Matrix.CreateScale(particle.scale) *
                        Matrix.CreateTranslation(particle.position);


                    effect.Projection = camera.projection;
                    effect.View = camera.view;


                }

                mesh.Draw();
            }
        }
        /// <summary>
        /// Draw Pickup Effects
        /// </summary>
        /// <param name="particle"></param>
        /// <param name="Emmiter"></param>
        public void DrawPickup_PFXNB(ref Particle particle, Pickup_PFX Emmiter)
        {
            foreach (ModelMesh mesh in Emmiter.model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                    graphics.GraphicsDevice.RenderState.AlphaTestEnable = true;
                    graphics.GraphicsDevice.RenderState.ReferenceAlpha = 1;
                    graphics.GraphicsDevice.RenderState.AlphaFunction = CompareFunction.GreaterEqual;

                    // Change the diffuse and direction of the 3 lights in our model.
                    effect.AmbientLightColor = Vector3.One;
                    effect.DiffuseColor = Vector3.One;
                    effect.SpecularColor = FESpec;

                    effect.EnableDefaultLighting();

                    effect.PreferPerPixelLighting = true;


                    // Set up matrices.
                    effect.World = Matrix.CreateFromYawPitchRoll(

                        particle.rotation.Y, particle.rotation.X, particle.rotation.Z) *
                        Matrix.CreateScale(particle.scale) *
                        Matrix.CreateTranslation(particle.position);


                    effect.Projection = camera.projection;
                    effect.View = camera.view;


                }

                mesh.Draw();
                graphics.GraphicsDevice.RenderState.AlphaTestEnable = false;
            }
        }
        /// <summary>
        /// Additive variant of the pickup particle draw, with white ambient and diffuse and zero
        /// specular.
        /// </summary>
        public void DrawPickup_PFX(ref Particle particle, Pickup_PFX Emmiter)
        {
            foreach (ModelMesh mesh in Emmiter.model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                    graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                    graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
                    graphics.GraphicsDevice.RenderState.BlendFunction = BlendFunction.Add;

                    // Change the diffuse and direction of the 3 lights in our model.
                    effect.AmbientLightColor = Vector3.One;
                    effect.DiffuseColor = Vector3.One;
                    effect.SpecularColor = FESpec;

                    effect.EnableDefaultLighting();

                    effect.PreferPerPixelLighting = true;


                    // Set up matrices.
                    effect.World = Matrix.CreateFromYawPitchRoll(

                        particle.rotation.Y, particle.rotation.X, particle.rotation.Z) *
                        Matrix.CreateScale(particle.scale) *
                        Matrix.CreateTranslation(particle.position);


                    effect.Projection = camera.projection;
                    effect.View = camera.view;


                }

                mesh.Draw();
            }
        }
        /// <summary>
        /// Draws the Player Trail Effects
        /// </summary>
        /// <param name="particle"></param>
        /// <param name="Emmiter"></param>
        public void DrawPTrail(ref Particle particle, Partical_Trail Emmiter)
        {

            foreach (ModelMesh mesh in Emmiter.model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                    graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                    graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
                    graphics.GraphicsDevice.RenderState.BlendFunction = BlendFunction.Add;

                    // Change the diffuse and direction of the 3 lights in our model.
                    effect.AmbientLightColor = Vector3.One;
                    effect.DiffuseColor = Vector3.One;
                    effect.SpecularColor = FESpec;

                    effect.EnableDefaultLighting();

                    effect.PreferPerPixelLighting = true;


                    // Set up matrices.
                    effect.World = Matrix.CreateFromYawPitchRoll(

                        particle.rotation.Y, particle.rotation.X, particle.rotation.Z) *
                        Matrix.CreateScale(particle.scale) *
                        Matrix.CreateTranslation(particle.position);


                    effect.Projection = camera.projection;
                    effect.View = camera.view;


                }

                mesh.Draw();
            }



        }
        /// <summary>
        /// Draws a game object with a custom effect using its "Default" technique.
        /// </summary>
        /// <param name="test"></param>
        public void DrawGameComponentB(GameObject test)
        {
            foreach (ModelMesh mesh in test.model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.CurrentTechnique = effect.Techniques["Default"];
                    effect.Parameters["WorldViewProj"].SetValue(Matrix.Multiply(camera.view,
                        Matrix.Multiply(camera.projection,
                        Matrix.CreateFromYawPitchRoll(
                        test.rotation.Y, test.rotation.X, test.rotation.Z) *
                        Matrix.CreateScale(test.scale) *
                        Matrix.CreateTranslation(test.position))));
                }

                mesh.Draw();
            }
        }
        /// <summary>
        /// Same technique and matrix setup as DrawGameComponentB, with an empty Begin/End pair on
        /// each effect before the mesh is drawn.
        /// </summary>
        public void DrawGameComponentGlow(gameComponent test)
        {
            foreach (ModelMesh mesh in test.model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.CurrentTechnique = effect.Techniques["Default"];
                    effect.Parameters["WorldViewProj"].SetValue(Matrix.Multiply(camera.view,
                        Matrix.Multiply(camera.projection,
                        Matrix.CreateFromYawPitchRoll(
                        test.rotation.Y, test.rotation.X, test.rotation.Z) *
                        Matrix.CreateScale(test.scale) *
                        Matrix.CreateTranslation(test.position))));
                    effect.Begin();
                    effect.End();
                }

                mesh.Draw();
            }
        }
        /// <summary>
        /// Draws level geometry opaque with depth testing and an alpha test that discards pixels
        /// with alpha below 180; ambient comes from the fading defEmmissive and specular from the
        /// per-level defSpec, and alpha testing is turned off after each mesh.
        /// </summary>
        public void DrawGameComponent(gameComponent playerc)
        {
            if (playerc.model != null)
            {
                foreach (ModelMesh mesh in playerc.model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                        graphics.GraphicsDevice.RenderState.DepthBufferEnable = true; 
                        graphics.GraphicsDevice.RenderState.AlphaTestEnable = true;
                        graphics.GraphicsDevice.RenderState.ReferenceAlpha = 180;
                        graphics.GraphicsDevice.RenderState.AlphaFunction = CompareFunction.GreaterEqual;

                        // Change the diffuse and direction of the 3 lights in our model.
                        effect.AmbientLightColor = defEmmissive;
                        effect.DiffuseColor = Vector3.One;
                        effect.SpecularColor = defSpec;

                        // Enable texturing, since our model has a texture on it.
                        effect.TextureEnabled = true;
                        effect.EnableDefaultLighting();
                        
                        effect.PreferPerPixelLighting = true;

                        // We could draw each bone of the model in its own specific
                        // location and orientation, which would give the character some
                        // movement.  To do this, we need to get the Bone hierarchy in
                        // the model and the associated bone transforms.
                        //
                        // Since we have simple box models with no movement, we just draw
                        // them in the default stance.

                        // Set up matrices.
                        effect.World = Matrix.CreateFromYawPitchRoll(

                           playerc.rotation.Y, playerc.rotation.X, playerc.rotation.Z) *
                            Matrix.CreateScale(playerc.scale) *
                            Matrix.CreateTranslation(playerc.position);


                        effect.Projection = camera.projection;
                        effect.View = camera.view;


                    }

                    mesh.Draw();
                    graphics.GraphicsDevice.RenderState.AlphaTestEnable = false;
                }
            }
        }
        /// <summary>
        /// Same opaque alpha-tested setup as DrawGameComponent but with full white ambient and zero
        /// specular, so the object ignores the level fade; Draw uses it for the player-2 prompt.
        /// </summary>
        public void DrawGameComponentFE(gameComponent playerc)
        {

            if (playerc.model != null)
            {
                foreach (ModelMesh mesh in playerc.model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {

                        graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
                        graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                        graphics.GraphicsDevice.RenderState.AlphaTestEnable = true;

                        graphics.GraphicsDevice.RenderState.ReferenceAlpha = 180;

                        graphics.GraphicsDevice.RenderState.AlphaFunction = CompareFunction.GreaterEqual;



                        // Change the diffuse and direction of the 3 lights in our model.
                        effect.AmbientLightColor = Vector3.One;
                        effect.DiffuseColor = Vector3.One;
                        effect.SpecularColor = FESpec;

                        // Enable texturing, since our model has a texture on it.
                        effect.TextureEnabled = true;
                        effect.EnableDefaultLighting();

     
                        
                        effect.PreferPerPixelLighting = true;

                        // We could draw each bone of the model in its own specific
                        // location and orientation, which would give the character some
                        // movement.  To do this, we need to get the Bone hierarchy in
                        // the model and the associated bone transforms.
                        //
                        // Since we have simple box models with no movement, we just draw
                        // them in the default stance.

                        // Set up matrices.
                        effect.World = Matrix.CreateFromYawPitchRoll(

                           playerc.rotation.Y, playerc.rotation.X, playerc.rotation.Z) *
                            Matrix.CreateScale(playerc.scale) *
                            Matrix.CreateTranslation(playerc.position);


                        effect.Projection = camera.projection;
                        effect.View = camera.view;


                    }

                    mesh.Draw();
                    graphics.GraphicsDevice.RenderState.AlphaTestEnable = false;
                }
            }
        }
        
        /// <summary>
        /// Called to draw in the explosion effects
        /// </summary>
        /// <param name="playerc"></param>
        public void DrawGameComponentA(gameComponent playerc)
        {

            if (playerc.model != null)
            {
                foreach (ModelMesh mesh in playerc.model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {

                        graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
                        graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                        graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                        graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

                        // Change the diffuse and direction of the 3 lights in our model.
                        effect.AmbientLightColor = defEmmissive;
                        effect.DiffuseColor = Vector3.One;
                        effect.SpecularColor = defSpec;

                        // Enable texturing, since our model has a texture on it.
                        effect.TextureEnabled = true;
                        effect.EnableDefaultLighting();

                        
                        
                        effect.PreferPerPixelLighting = true;

                        // We could draw each bone of the model in its own specific
                        // location and orientation, which would give the character some
                        // movement.  To do this, we need to get the Bone hierarchy in
                        // the model and the associated bone transforms.
                        //
                        // Since we have simple box models with no movement, we just draw
                        // them in the default stance.

                        // Set up matrices.
                        effect.World = Matrix.CreateFromYawPitchRoll(

                           playerc.rotation.Y, playerc.rotation.X, playerc.rotation.Z) *
                            Matrix.CreateScale(playerc.scale) *
                            Matrix.CreateTranslation(playerc.position);


                        effect.Projection = camera.projection;
                        effect.View = camera.view;


                    }

                    mesh.Draw();
                    graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                }
            }
        }
        /// <summary>
        /// Draws Enemy Nodes
        /// </summary>
        /// <param name="playerc"></param>
        public void DrawGameComponentAB(gameComponent playerc)
        {
            if (playerc.model != null)
            {
                foreach (ModelMesh mesh in playerc.model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {

                        graphics.GraphicsDevice.RenderState.DepthBufferEnable = false;
                        graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                        graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                        graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

                        // Change the diffuse and direction of the 3 lights in our model.
                        effect.AmbientLightColor = defEmmissive;
                        effect.DiffuseColor = Vector3.One;
                        effect.SpecularColor = Vector3.Zero;

                        // Enable texturing, since our model has a texture on it.
                        effect.TextureEnabled = true;
                        effect.EnableDefaultLighting();

                        effect.PreferPerPixelLighting = true;

                        // We could draw each bone of the model in its own specific
                        // location and orientation, which would give the character some
                        // movement.  To do this, we need to get the Bone hierarchy in
                        // the model and the associated bone transforms.
                        //
                        // Since we have simple box models with no movement, we just draw
                        // them in the default stance.

                        // Set up matrices.
                        effect.World = Matrix.CreateFromYawPitchRoll(

                           playerc.rotation.Y, playerc.rotation.X, playerc.rotation.Z) *
                            Matrix.CreateScale(playerc.scale) *
                            Matrix.CreateTranslation(playerc.position);


                        effect.Projection = camera.projection;
                        effect.View = camera.view;


                    }

                    mesh.Draw();
                    graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                }
            }
        }
        /// <summary>
        /// Draws with additive blending
        /// </summary>
        /// <param name="playerc"></param>
        public void DrawGameComponentAdd(gameComponent playerc)
        {
            if (playerc.model != null)
            {
                foreach (ModelMesh mesh in playerc.model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                        graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                        graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
                        graphics.GraphicsDevice.RenderState.BlendFunction = BlendFunction.Add;

                        // Change the diffuse and direction of the 3 lights in our model.
                        effect.AmbientLightColor = Vector3.One;
                        effect.DiffuseColor = Vector3.One;
                        effect.SpecularColor = FESpec;

                        effect.TextureEnabled = false;
                        effect.EnableDefaultLighting();

                        effect.PreferPerPixelLighting = true;

                        // We could draw each bone of the model in its own specific
                        // location and orientation, which would give the character some
                        // movement.  To do this, we need to get the Bone hierarchy in
                        // the model and the associated bone transforms.
                        //
                        // Since we have simple box models with no movement, we just draw
                        // them in the default stance.

                        // Set up matrices.
                        effect.World = Matrix.CreateFromYawPitchRoll(

                           playerc.rotation.Y, playerc.rotation.X, playerc.rotation.Z) *
                            Matrix.CreateScale(playerc.scale) *
                            Matrix.CreateTranslation(playerc.position);


                        effect.Projection = camera.projection;
                        effect.View = camera.view;


                    }
                    graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                    mesh.Draw();
                }
            }
        }
        /// <summary>
        /// Draws with subtractive blending
        /// </summary>
        /// <param name="playerc"></param>
        public void DrawGameComponentNeg(gameComponent playerc)
        {
            if (playerc.model != null)
            {
                foreach (ModelMesh mesh in playerc.model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                        graphics.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                        graphics.GraphicsDevice.RenderState.DestinationBlend = Blend.One;
                        graphics.GraphicsDevice.RenderState.BlendFunction = BlendFunction.Subtract;

                        effect.EnableDefaultLighting();

                        effect.PreferPerPixelLighting = true;

                        // We could draw each bone of the model in its own specific
                        // location and orientation, which would give the character some
                        // movement.  To do this, we need to get the Bone hierarchy in
                        // the model and the associated bone transforms.
                        //
                        // Since we have simple box models with no movement, we just draw
                        // them in the default stance.

                        // Set up matrices.
                        effect.World = Matrix.CreateFromYawPitchRoll(

                           playerc.rotation.Y, playerc.rotation.X, playerc.rotation.Z) *
                            Matrix.CreateScale(playerc.scale) *
                            Matrix.CreateTranslation(playerc.position);


                        effect.Projection = camera.projection;
                        effect.View = camera.view;


                    }

                    mesh.Draw();
                }
            }
        }
        /// <summary>
        /// Draws text with a stepped drop shadow
        /// </summary>
        /// <param name="text"></param>
        /// <param name="textColor"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public void DrawString(String text, Microsoft.Xna.Framework.Graphics.Color textColor, float X, float Y)
        {
            Vector2 containerTop_LHC = new Vector2(X, Y);
            Microsoft.Xna.Framework.Graphics.Color backC = new Microsoft.Xna.Framework.Graphics.Color((byte)0, (byte)0, (byte)0, (byte)20);
            spriteBatch.Begin();
            
            for (int i = 0; i < 4; i++)
            {
                spriteBatch.DrawString(font, text, containerTop_LHC, backC);
                containerTop_LHC.X += 1;

                containerTop_LHC.Y += 1;
            }
            // Built from three bytes, so the half-tone copy is fully opaque.
            Microsoft.Xna.Framework.Graphics.Color midC = new Microsoft.Xna.Framework.Graphics.Color((byte)(textColor.R / 2), (byte)(textColor.G / 2), (byte)(textColor.B / 2));
            for (int i = 0; i < 2; i++)
            {
                spriteBatch.DrawString(font, text, containerTop_LHC, midC);
                containerTop_LHC.X += 1;
                containerTop_LHC.Y += 1;
            }
            spriteBatch.DrawString(font, text, containerTop_LHC, textColor);
            spriteBatch.End();
            // Turns the depth buffer back on because SpriteBatch in its default mode leaves it off
            // after drawing.
            graphics.GraphicsDevice.RenderState.DepthBufferEnable = true;
        }


        #endregion
        #region GameSave
        /// <summary>
        /// Advances storage setup by one step per call: with no signed-in gamer for activePlayer it
        /// hands over to updateWaitForSignIn; with one, checksave 0 opens the device selector
        /// asynchronously and checksave 1 waits for it, and once a connected device exists the save
        /// file is read a single time.
        /// </summary>
        private void storageSetup()
        {
            
            if (getCurrentGamer() != null)
            {
                if(checksave == 0)
                {
                    if (!Guide.IsVisible)
                    {
                        // GameSaveRequested stops a second selector from being opened while the
                        // first is still pending.
                        if (!GameSaveRequested)
                        {
                            GameSaveRequested = true;
                            // No callback is passed, so completion is polled through
                            // saveResult.IsCompleted on later calls.
                            saveResult = Guide.BeginShowStorageDeviceSelector(getCurrentPlayerIndex(), null, null);
                            checksave = 1;
                        }
                    }
                }
                else
                {
                    if (GameSaveRequested && saveResult.IsCompleted)
                    {
                        saveDevice = Guide.EndShowStorageDeviceSelector(saveResult);
                        // A null device means no device was chosen, so checksave returns to 0 and
                        // the selector opens again on a later call.
                        if (saveDevice != null)
                        {
                            GameSaveRequested = false;
                            saveSetupComplete = true;
                        }
                        else
                        {
                            checksave = 0;
                            GameSaveRequested = false;
                        }
                    }
                }
            if (saveDevice != null)
            {
                if (saveDevice.IsConnected)
                {
                    if (hasLoaded == false)
                    {
                        // Opens the BulletTrap container and reads the first Int32 of the TrapSave
                        // file when it exists; a missing file leaves levelProgress as it was.
                        StorageContainer container = saveDevice.OpenContainer("BulletTrap");
                        string filename = Path.Combine(container.Path, "TrapSave");
                        if (File.Exists(filename))
                        {
                            FileStream fileStream = File.Open(filename, FileMode.Open);
                            BinaryReader reader = new BinaryReader(fileStream);
                            levelProgress = reader.ReadInt32();
                            reader.Close();
                            fileStream.Close();
                        }
                        container.Dispose();
                        hasLoaded = true;
                        // Single player resumes from the furthest level reached, or from
                        // levelProgress's current value when no file existed.
                        level = levelProgress;
                        
                    }
                }
                else
                {
                    //handle potential problem
                    saveDevice = null;
                    GameSaveRequested = false;
                    checksave = 0;
                }
            }
            }
            else
            {
                updateWaitForSignIn();
            }
        }
        /// <summary>
        /// Writes levelProgress once per win; with no gamer, no device or a disconnected device it
        /// calls storageSetup and leaves hasSaved false, so SPlayerWS retries on the next frame.
        /// </summary>
        public void saveProgress()
        {
            if (getCurrentGamer() == null)
            {
                storageSetup();
                return;
            }
            if (hasSaved == false)
            {
                if (saveDevice == null)
                {
                    storageSetup();
                    return;
                }
                if (saveDevice.IsConnected)
                {
                    StorageContainer container = saveDevice.OpenContainer("BulletTrap");
                    string filename = Path.Combine(container.Path, "TrapSave");
                    // Open the file, creating it if necessary
                    FileStream fileStream = File.Open(filename, FileMode.OpenOrCreate);
                    // Create a BinaryWriter to write binary data
                    BinaryWriter writer = new BinaryWriter(fileStream);
                    // write the level progress
                    writer.Write(levelProgress);
                    writer.Close();
                    fileStream.Close();
                    container.Dispose();
                    // Set only after a completed write, so failed attempts are retried.
                    hasSaved = true;
                }
                else
                {
                    storageSetup();
                }
            }
            
        }
        #endregion
        #region LiveControls
        /// <summary>
        /// Keeps track of the gamer signed into the console
        /// </summary>
        /// <returns></returns>
        public SignedInGamer getCurrentGamer()
        {
            
            SignedInGamer signedInGamer = null;
            if (activePlayer == -1)
            {
                return null;
            }
            for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
            {
                if (Gamer.SignedInGamers[i].PlayerIndex == getCurrentPlayerIndex())
                {
                    signedInGamer = Gamer.SignedInGamers[i];
                    break;
                }
            }
            
            return signedInGamer;
        }
        /// <summary>
        /// Detects and syncs controlels if a signed in device is discovered
        /// </summary>

            protected void updateWaitForSignIn()
            {
                if (activePlayer == -1)
                {
                    return;
                }
                

                if (startSignIn)
                {
                    #region for the signin
                    if (!Guide.IsVisible)
                    {
                        try
                        {
                            if (getCurrentGamer() == null)
                            {
                                Guide.ShowSignIn(1, false);
                                startSignIn = false;
                                signInWaitTimer = 30;
                            }
                            else
                            {
                                startSignIn = false;
                                signInWaitTimer = 30;
                            }
                        }
                        catch
                        {
                            // sorry PC players...
                        }
                    }
                    #endregion
                }
                else
                {
                    #region no signIn wait

                    // Counts down one per call, so 30 calls pass before the gamer is checked
                    // again.
                    if (signInWaitTimer > 0)
                    {
                        signInWaitTimer--;
                    }
                    if (signInWaitTimer <= 0)
                    {
                        if (!Guide.IsVisible)
                        {
                            SignedInGamer currentGamer = getCurrentGamer();
                            if (currentGamer == null)
                            {
                                // something broke... lets start the sign in.
                                startSignIn = true;
                            }
                            else
                            {
                                startSignIn = false;
                            }
                        }
                    }

                    #endregion


                }
            }
        /// <summary>
        /// Tracking gesture for signed in controller
        /// </summary>
        /// <returns></returns>
        public PlayerIndex getCurrentPlayerIndex()
        {
            PlayerIndex currentPlayerIndex = PlayerIndex.One;
            switch (activePlayer)
            {
                case 0:
                    {
                        currentPlayerIndex = PlayerIndex.One;
                        break;
                    }
                case 1:
                    {
                        currentPlayerIndex = PlayerIndex.Two;
                        break;
                    }
                case 2:
                    {
                        currentPlayerIndex = PlayerIndex.Three;
                        break;
                    }
                case 3:
                    {
                        currentPlayerIndex = PlayerIndex.Four;
                        break;
                    }
                default:
                    {

                        break;
                    }
            }
            return currentPlayerIndex;
        }

        /// <summary>
        /// Tracking co-op controller press start
        /// </summary>
        /// <returns></returns>
        public PlayerIndex getCurrentPlayerIndex2()
        {
            PlayerIndex currentPlayerIndex = PlayerIndex.Two;
            switch (activePlayer2)
            {
                case 0:
                    {
                        currentPlayerIndex = PlayerIndex.One;
                        break;
                    }
                case 1:
                    {
                        currentPlayerIndex = PlayerIndex.Two;
                        break;
                    }
                case 2:
                    {
                        currentPlayerIndex = PlayerIndex.Three;
                        break;
                    }
                case 3:
                    {
                        currentPlayerIndex = PlayerIndex.Four;
                        break;
                    }
                default:
                    {

                        break;
                    }
            }
            return currentPlayerIndex;
        }
        /// <summary>
        /// Trialworker
        /// </summary>
        /// <returns></returns>
        public bool canPurchaseGame()
        {
            if (!Guide.IsTrialMode)
            {
                return false;
            }
            for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
            {
                if (Gamer.SignedInGamers[i].IsSignedInToLive)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Player with signed in controller
        /// </summary>
        /// <returns></returns>
        public PlayerIndex getPurchasingPlayerIndex()
        {
            SignedInGamer currentGamer = getCurrentGamer();
            if (currentGamer != null)
            {
                if (currentGamer.IsSignedInToLive)
                {
                    return currentGamer.PlayerIndex;
                }
            }
            for (int i = 0; i < Gamer.SignedInGamers.Count; i++)
            {
                if (Gamer.SignedInGamers[i].IsSignedInToLive)
                {
                    return Gamer.SignedInGamers[i].PlayerIndex;
                }
            }
            return PlayerIndex.One;
        }
        #endregion
        #region Private Resources

        /// <summary>
        /// A set of game flags to determine which layout to use
        /// </summary>
        
        public enum GameState
        {
            /// <summary>
            /// Only used as the starting oldState, which guarantees the Front_End entry block runs
            /// on the first frame.
            /// </summary>
            NullState = 0,
            Front_End,
            SPlayerIG,
            SPlayerWS,
            SPlayerDS,
            MPlayerIG,
            MPlayer1W,
            MPlayer2W,
            /// <summary>
            /// Update has no case for this value, so in this state only base.Update runs.
            /// </summary>
            EndGame
        }
        /// <summary>
        /// Determins damage occurs from bullets
        /// </summary>
        public enum Difficulty
        {
            /// <summary>
            /// Selects the damage row in Testcollision; enemies hit by TestcollisionE take the same
            /// damage at every difficulty.
            /// </summary>
            easy = 0,
            normal = 1,
            hard = 2
        }
        
        #endregion
        #region Saving
        //PC save
        bool GameSaveRequested = false;
        /// <summary>
        /// Cleared on entering SPlayerWS and set after a successful write, so each win is saved
        /// once.
        /// </summary>
        bool hasSaved = false;
        /// <summary>
        /// Makes the save file load only once per run, even though storageSetup keeps being called.
        /// </summary>
        bool hasLoaded = false;
        /// <summary>
        /// Handle of the pending device selector, polled until IsCompleted.
        /// </summary>
        IAsyncResult saveResult;

        //360 save
        StorageDevice saveDevice;
        /// <summary>
        /// 0 means the selector should be opened and 1 means it is open and being polled.
        /// </summary>
        int checksave = 0;
        /// <summary>
        /// Once true, the front end stops calling storageSetup every frame; saveProgress still
        /// calls it whenever a save cannot proceed.
        /// </summary>
        bool saveSetupComplete = false;
        /// <summary>
        /// Frames left before updateWaitForSignIn checks the signed-in gamer again; set to 30 after
        /// each sign-in attempt.
        /// </summary>
        int signInWaitTimer = 0;
        
        #endregion
    }

}
