/*
 * Runs the game as a state machine over GameState. Each Update compares state with oldState: on
 * the first frame of a state it builds or tears down that level's components, and in the two
 * in-game states it then runs per-frame logic. Entering single-player or multiplayer calls
 * LevelSetup.setuptiles, then creates two players and 256 missiles, and registers each one in both
 * Components and ComponentList so the ending states can remove them all. In-game updates read both
 * gamepads and check for deaths, wins and losses, then handle pause and co-op joining; the current
 * pad states are copied into the Old fields last, so buttons act only on the frame they go down.
 * Progress is a single int loaded from and saved to a storage container. Draw renders the Watcher,
 * the background and the path nodes through the shared camera before the registered components
 * draw themselves.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.IO;
#endregion


namespace First3d_test
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //  Audio Variables
        public AudioComponent audioComponent;
        Cue FEcue;
        /// <summary>
        /// Music cue for the current state. Each state that starts a track calls soundClean first,
        /// which stops and disposes the previous cue, and then fetches a fresh cue from the sound
        /// bank.
        /// </summary>
        Cue IGcue;
        internal AudioComponent Audio
        {
            get
            {
                return audioComponent;
            }
        }
        /// <summary>
        /// Write-only; forwards straight to audioComponent, so it can only be set after Initialize
        /// has created that component, or it throws a NullReferenceException.
        /// </summary>
        internal Vector2 AudioListeningPosition
        {
            set
            {
                audioComponent.Position = value;
            }
        }

        /// <summary>
        /// Components that belong to the current level. The ending states disable, hide and remove
        /// each item from Components and then clear this list, so anything added to Components for
        /// a level must also be added here to be torn down.
        /// </summary>
        public List<DrawableGameComponent> ComponentList;
        public List<DrawableGameComponent> MenuList;
        public MenuController MainMenu;
        /// <summary>
        /// checkLevelComplete starts its end delay only when exactly this many non-null enemy nodes
        /// report no enemies left, so the level cannot complete with fewer cleared nodes than this
        /// value.
        /// </summary>
        public int numOfEnemyNodes = 99;

        GameObject terrain = new GameObject();

        SpriteFont font;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        Effect standard;
        Effect Glow;

        /// <summary>
        /// Builds a level's tiles through setuptiles(this, multiplayer); the lines after each call
        /// index NodesA and NodesB, so those arrays must be filled by the time it returns.
        /// </summary>
        LevelSetup levelsetup = new LevelSetup();

        public int level = 1;
        public int levelMP = 1;
        /// <summary>
        /// The only value written by saveProgress and read back by storageSetup.
        /// </summary>
        public int levelProgress = 1;
        /// <summary>
        /// Update opens the marketplace on every frame in trial mode where level equals this cap;
        /// the first front-end frame lowers it to 5 in trial mode.
        /// </summary>
        public int levelMaxSP = 50;
        public int levelMaxMP = 10;

        /// <summary>
        /// Drawn first each frame through DrawGameComponentB with the model's own custom effect,
        /// not BasicEffect.
        /// </summary>
        GameObject Watcher = new GameObject();

        /// <summary>
        /// Update's switch has cases for seven of these values; NullState and EndGame have none.
        /// NullState is the default value of oldState, which is how the first front-end frame knows
        /// it is the start of the run.
        /// </summary>
        public enum GameState
        {
            NullState,
            Front_End,
            SPlayerIG,
            SPlayerWS,
            SPlayerDS,
            MPlayerIG,
            MPlayer1W,
            MPlayer2W,
            EndGame

        }
        /// <summary>
        /// Starts at Front_End while oldState starts at NullState, so the very first Update runs
        /// the one-time storage and trial setup.
        /// </summary>
        public GameState state = GameState.Front_End;

        //Cameras
        Camera camera;

        public Random r = new Random();
        #region Create Player Objects
        /// <summary>
        /// Both players are recreated on every entry to an in-game state. player2b is always
        /// created, even in solo single-player, where it is kept disabled and hidden until
        /// ActivateCoOp.
        /// </summary>
        public Player player1b;
        public Player player2b;
        #endregion

        #region Model_Dump
        public ModelDump modelDump;
        #endregion

        #region Block Objects
        public Block_Basic TopWall;
        public Block_Basic BottomWall;
        public Block_Basic LeftWall;
        public Block_Basic RightWall;
        public Block_Basic[] Bdef;
        public Block_Constraint[] Constraints;
        #endregion

        #region Pickup Objects
        /// <summary>
        /// TestcollisionP reads alive on each element without a null check, so every slot of an
        /// array passed to it must hold a Pickup.
        /// </summary>
        public Pickup[] Pickups;
        #endregion

        #region Setup Node Objects
        /// <summary>
        /// Path nodes: UpdatePlayerPos moves team 1 along NodesA and team 2 along NodesB. Draw
        /// reads Visible on every element, so neither array may contain nulls once it is assigned.
        /// </summary>
        public gameComponent[] NodesA;
        public gameComponent[] NodesB;
        public Node_Enemy[] ENodes;
        /// <summary>
        /// UpdatePlayerPos bounds node indices by these counts rather than by the array lengths, so
        /// each must not exceed the length of its array.
        /// </summary>
        public int numNodesA;
        public int numNodesB;
        /// <summary>
        /// When 1, stepping past either end of a path wraps around to the other end; any other
        /// value stops the player at the end.
        /// </summary>
        public int NodeLoop;
        /// <summary>
        /// True once a second player has joined single-player; reset to false on every entry to the
        /// front end.
        /// </summary>
        public bool CoOp;
        /// <summary>
        /// Start marker model shown in place of player two during solo single-player; hidden again
        /// by ActivateCoOp.
        /// </summary>
        gameComponent P2PS;
        // Some general Player coord constraints
        Vector3 ESminpos = new Vector3(-340, 0, -200);
        Vector3 ESmaxpos = new Vector3(340, 0, 200);
        /// <summary>
        /// Each win counter is raised once per entry to its result state, so it counts matches won
        /// in this run.
        /// </summary>
        public int P1Wins;
        public int P2Wins;
        /// <summary>
        /// Frame counter shared by checkLevelComplete, checkLevelFail and checkMPLevelComplete;
        /// each resets it to 0 when it changes state. At XNA's default fixed rate of 60 updates a
        /// second, 120 frames is about two seconds.
        /// </summary>
        public int levelEndDelay;
        #endregion

        #region Setup Missile Array
        /// <summary>
        /// Each entry to an in-game state allocates and registers this many new missiles.
        /// </summary>
        private const int numMissiles = 256;
        public Missile[] missiles;
        // Setting some random motion constraints for it.
        private const int numEships = 8;
        private const float ESMinSpeed = 0;
        private const float ESMaxSpeed = 0;
        //Bullet firing interface
        public Firing firing;
        #endregion

        // set up initial positions
        Vector3 CamPosition = new Vector3(0, 6000, 0);
        /// <summary>
        /// Together with CamPosition, which sits 6000 units above this point, this places the
        /// camera looking straight down at the origin.
        /// </summary>
        Vector3 CamLookAt = new Vector3(0, 0, 0);

        /// <summary>
        /// Emissive colour added to explosion and trail particles, making them look brighter than
        /// default lighting alone.
        /// </summary>
        Vector3 BrightAdjust = new Vector3(.3f, .3f, .3f);

        /// <summary>
        /// Current and previous pad states for pad one; a button counts as pressed only when it is
        /// down now and was released in the previous state.
        /// </summary>
        GamePadState gamePadState;
        GamePadState OldgamePadState;

        GamePadState gamePadState2;
        GamePadState OldgamePadState2;

        /// <summary>
        /// 0 and 9 are also the bulletTeam values that TestcollisionE and TestcollisionP act on;
        /// TestcollisionP sends team 0 pickups to player1b and team 9 pickups to player2b.
        /// </summary>
        int playerIdentityA = 0;
        int playerIdentityB = 9;

        //Background
        Room Background;

        #region Storage system setup variables
        /// <summary>
        /// Last state Update processed; a mismatch with state marks the first frame of a new state.
        /// </summary>
        public GameState oldState;
        /// <summary>
        /// True while the storage device selector is open and its result has not yet been
        /// collected.
        /// </summary>
        bool GameSaveRequested = false;
        /// <summary>
        /// Keeps saveProgress to one write; cleared on each entry to SPlayerWS.
        /// </summary>
        bool hasSaved = false;
        /// <summary>
        /// Becomes true once a storage device has been opened and the save file read, or found to
        /// be missing.
        /// </summary>
        bool hasLoaded = false;
        /// <summary>
        /// Handle for the pending device selector; storageSetup only touches it while
        /// GameSaveRequested is true.
        /// </summary>
        IAsyncResult saveResult;
        StorageDevice saveDevice;
        /// <summary>
        /// 0 until the device selector has been started; after that storageSetup only polls for the
        /// result and never reopens the selector.
        /// </summary>
        int checksave = 0;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        public Game1()
        {
            // Asks for a 1280x720 back buffer.
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            
            Content.RootDirectory = "Content";

            // The Guide calls used in storageSetup and Update rely on gamer services, which this
            // component provides.
            Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            ////Used By Audiocomponent//
            audioComponent = new AudioComponent(this);
            // Created before any other component so that it is in place before anything plays a
            // cue.
            Components.Add(audioComponent);

            // Both lists must exist before any state logic adds to them.
            ComponentList = new List<DrawableGameComponent>();
            MenuList = new List<DrawableGameComponent>();
            
            // The camera component we created
            camera = new Camera(this, CamPosition, CamLookAt, Vector3.Forward);

            // Assigns and registers in one step; modelDump later supplies the player-two start
            // marker model.
            Components.Add(modelDump = new ModelDump(this));
            Components.Add(camera);

            Components.Add(MainMenu = new MenuController(this));
            MenuList.Add(MainMenu);

            // Registered, so it is updated and drawn as a component; Draw also calls
            // DrawGameComponent on it directly.
            Components.Add(Background = new Room(this));

            //Firing interface setup
            Components.Add(firing = new Firing(this));

            // Initializes every component registered above.
            base.Initialize();
        }
        #endregion

        /// <summary>
        /// Polled across frames to pick a storage device and then load levelProgress. With
        /// checksave at 0, it opens the device selector once the Guide is not showing. On later
        /// calls it collects the chosen device when the selector completes. As soon as a device
        /// exists and nothing has been loaded yet, it reads the save file, all within the same
        /// call.
        /// </summary>
        private void storageSetup()
        {
            // If the Guide is already visible, nothing is requested and checksave stays 0, so the
            // next call tries again.
            if (checksave == 0)
            {
                // Otherwise launch the selector UI.
                if (!Guide.IsVisible && !GameSaveRequested)
                {
                    GameSaveRequested = true;
                    saveResult = Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null);
                    checksave = 1;
                }
            }
            else if (GameSaveRequested && saveResult.IsCompleted)
            {
                saveDevice = Guide.EndShowStorageDeviceSelector(saveResult);
                GameSaveRequested = false;
            }
            
            // Checked on every call, including the one that just received the device, so loading
            // can happen in the same call.
            if (saveDevice != null)
            {
                // The container and file names here must match those used in saveProgress.
                StorageContainer container = saveDevice.OpenContainer("BulletTrap");
                string filename = Path.Combine(container.Path, "TrapSave");

                if (!hasLoaded)
                {
                    // A missing file leaves levelProgress unchanged and still counts as loaded.
                    if (File.Exists(filename))
                    {
                        FileStream fs = File.Open(filename, FileMode.Open);
                        BinaryReader br = new BinaryReader(fs);

                        // Reads the 4-byte integer that saveProgress writes with
                        // BinaryWriter.Write(int).
                        levelProgress = br.ReadInt32();

                        br.Close();
                        fs.Close();
                    }
                    // The container is disposed whether or not the file existed.
                    container.Dispose();

                    hasLoaded = true;
                }
            }

        }

        /// <summary>
        /// Null until LoadContent has created the batch.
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

            //Setting up HUD items
            font = Content.Load<SpriteFont>("Impact");
            standard = Content.Load<Effect>("Models\\Assets\\Standard");
            Glow = Content.Load<Effect>("Models\\Assets\\Glow");

            // DrawGameComponentB sets the Default technique and the WorldViewProj parameter on
            // this model's mesh effects, so the model must be built with an effect that has both.
            Watcher.model = Content.Load<Model>("Models\\Fighter_B");
            Watcher.scale = 0.2f;
            Watcher.position = new Vector3(0, 20, 50);
            Watcher.setupCol();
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
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();
            
            // Checked every frame, in any state.
            if (Guide.IsTrialMode == true)
            {
                if (level == levelMaxSP)
                {
                    Guide.ShowMarketplace(PlayerIndex.One);
                }
            }

            // Each case runs its entry actions only when oldState differs, then sets oldState to
            // the current state. A state change made by the menu or by the check methods therefore
            // takes effect on the next Update.
            switch (state)
            {
                case GameState.Front_End:

                    // Entry to the front end, whether at startup or on return from a level.
                    if (oldState != GameState.Front_End)
                    {
                         // True only on the first frame of the run, since oldState never returns
                         // to NullState afterwards.
                         if(oldState == GameState.NullState)
                        {
                            // The first call starts the device selector. The second call collects
                            // the result only if the selector has already completed; otherwise the
                            // loop below keeps polling.
                            storageSetup();
                            storageSetup();

                            // Turns off simulated trial mode, so IsTrialMode below reflects the
                            // real licence state.
                            Guide.SimulateTrialMode = false;


                            // Trial limits: 5 single-player levels and 4 multiplayer levels.
                            if (Guide.IsTrialMode == true)
                            {
                                levelMaxSP = 5;
                                levelMaxMP = 4;
                            }
                        }


                    }

                    // Runs on every entry to the front end: clears co-op and replaces whatever
                    // track was playing with the menu track.
                    if (oldState != GameState.Front_End)
                    {
                        CoOp = false;
                        soundClean();
                        IGcue = audioComponent.m_SoundBank.GetCue("Bullet_Trap_001");
                        IGcue.Play();
                    }

                    // Keeps polling on each front-end frame until the device is chosen and the
                    // save is read.
                    if (!hasLoaded)
                    {
                        storageSetup();
                    }

                    oldState = state;

                    break;

                case GameState.SPlayerIG:

                    if (oldState != GameState.SPlayerIG)
                    {
                        // false selects the single-player layout; true is passed for multiplayer.
                        levelsetup.setuptiles(this, false);


                        // Add Player/s
                        Components.Add(player1b = new Player(this, playerIdentityA, 1));
                        ComponentList.Add(player1b);

                        Components.Add(player2b = new Player(this, playerIdentityB,2));
                        ComponentList.Add(player2b);

                        // Player one starts on the first node of NodesA and player two on the last
                        // node of NodesB. Both node indices are set to that index so the first
                        // move starts from rest; with six nodes in NodesB, both become 5.
                        player1b.position = NodesA[0].position;
                        player2b.position = NodesB[NodesB.Length - 1].position;
                        player2b.CPlayerNode = (NodesB.Length - 1);
                        player2b.NPlayerNode = (NodesB.Length - 1);
                        

                        // In solo play player two still exists but is switched off: it is
                        // disabled, hidden and marked not alive. Its collision sphere is also
                        // moved far from the origin, at (-3000, 20, 0), so missiles do not meet
                        // it.
                        if (!(CoOp))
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

                            // The marker is added to ComponentList so that level teardown hides
                            // and removes it; Draw only draws it while Visible.
                            Components.Add(P2PS = new gameComponent(this));
                            ComponentList.Add(P2PS);
                            P2PS.position = new Vector3(370, 81, 170);
                            P2PS.model = modelDump.FE_P2Start;
                            P2PS.scale = 0.6f;
                            P2PS.Visible = true;
                        }


                        //Create Missile and setup
                        missiles = new Missile[numMissiles];

                        // New missiles for this level; the previous set was removed with the rest
                        // of ComponentList when the last level ended.
                        for (int i = 0; i < numMissiles; i++)
                        {
                            Components.Add(missiles[i] = new Missile(this, ref camera));
                            ComponentList.Add(missiles[i]);
                        }

                        // Stops the menu track before starting the in-game track.
                        soundClean();
                        IGcue = audioComponent.m_SoundBank.GetCue("Bullet_Trap_005");
                        IGcue.Play();
                    }

                    oldState = state;

                    // Runs on the entry frame as well, right after setup.
                    updateSPIG();
                    
                    
                    break;

                case GameState.SPlayerWS:

                    // Single-player win: the level is torn down once and the menu is switched to
                    // its win screen.
                    if (oldState != GameState.SPlayerWS)
                    {
                        // Lets saveProgress write once for this win.
                        hasSaved = false;
                        // Moves the walls' collision boxes out of play; the walls themselves are
                        // not removed here.
                        WallDestroy();

                        // Every level component is disabled and hidden before it is removed, so
                        // nothing updates or draws it even if a reference survives.
                        foreach (DrawableGameComponent tempa in ComponentList)
                        {
                            tempa.Enabled = false;
                            tempa.Visible = false;
                            Components.Remove(tempa);
                        }
                        ComponentList.Clear();

                        MainMenu.FEstate = MenuController.FE_Substate.LV3WS;
                    }

                    oldState = state;

                    break;

                case GameState.SPlayerDS:

                    // Single-player defeat: same teardown as a win, without re-arming the save.
                    if (oldState != GameState.SPlayerDS)
                    {
                        WallDestroy();

                        foreach (DrawableGameComponent tempa in ComponentList)
                        {
                            tempa.Enabled = false;
                            tempa.Visible = false;
                            Components.Remove(tempa);
                        }
                        ComponentList.Clear();

                        MainMenu.FEstate = MenuController.FE_Substate.LV3DS;
                    }

                    oldState = state;

                    break;

                case GameState.MPlayerIG:

                    // Same setup as single-player, but with the multiplayer layout and both
                    // players always active.
                    if (oldState != GameState.MPlayerIG)
                    {
                        levelsetup.setuptiles(this, true);


                        // Add Player/s
                        Components.Add(player1b = new Player(this, playerIdentityA, 1));
                        ComponentList.Add(player1b);

                        Components.Add(player2b = new Player(this, playerIdentityB, 2));
                        ComponentList.Add(player2b);

                        player1b.position = NodesA[0].position;
                        player2b.position = NodesB[NodesB.Length - 1].position;
                        player2b.CPlayerNode = (NodesB.Length - 1);
                        player2b.NPlayerNode = (NodesB.Length - 1);

                        //Create Missile and setup
                        missiles = new Missile[numMissiles];

                        for (int i = 0; i < numMissiles; i++)
                        {
                            Components.Add(missiles[i] = new Missile(this, ref camera));
                            ComponentList.Add(missiles[i]);
                        }

                        soundClean();
                        IGcue = audioComponent.m_SoundBank.GetCue("Bullet_Trap_005");
                        IGcue.Play();
                    }

                    oldState = state;

                    updateMPIG();

                    break;

                case GameState.MPlayer1W:

                    // When this state is entered from checkMPLevelComplete, ComponentList is
                    // already empty, so this loop has nothing left to remove.
                    if (oldState != GameState.MPlayer1W)
                    {
                        WallDestroy();

                        foreach (DrawableGameComponent tempa in ComponentList)
                        {
                            tempa.Enabled = false;
                            tempa.Visible = false;
                            Components.Remove(tempa);
                        }
                        ComponentList.Clear();

                        // Raised once per entry, since it sits inside the entry guard.
                        P1Wins++;

                        MainMenu.FEstate = MenuController.FE_Substate.LV31W;
                    }

                    oldState = state;

                    break;

                case GameState.MPlayer2W:

                    if (oldState != GameState.MPlayer2W)
                    {
                        WallDestroy();

                        foreach (DrawableGameComponent tempa in ComponentList)
                        {
                            tempa.Enabled = false;
                            tempa.Visible = false;
                            Components.Remove(tempa);
                        }
                        ComponentList.Clear();

                        P2Wins++;

                        MainMenu.FEstate = MenuController.FE_Substate.LV32W;
                    }

                    oldState = state;

                    break;
            }
            // Updates the registered components after the state logic for this frame.
            base.Update(gameTime);
        }

        //Game Music Initialize
        public void setupMusic(Cue Pcue, GameState stateA)
        {
            // Plays Pcue if it is stopped, not disposed and stateA is the current state. If Pcue
            // is playing while the state differs, it is stopped and disposed, and cannot be played
            // again after that. A null cue is ignored.
            if (Pcue != null)
            {
                if (Pcue.IsPlaying == false)
                {
                    if (this.state == stateA)
                    {
                        if (Pcue.IsDisposed == false)
                        {
                            Pcue.Play();
                        }
                    }
                }
                else
                {
                    if (this.state != stateA)
                    {
                        Pcue.Stop(AudioStopOptions.Immediate);
                        Pcue.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Stops and disposes both music cues if they exist and are not yet disposed. The fields
        /// still point at the disposed cues, so callers must fetch a new cue before playing music
        /// again.
        /// </summary>
        public void soundClean()
        {
            if (FEcue != null)
            {
                if (FEcue.IsDisposed == false)
                {
                    FEcue.Stop(AudioStopOptions.Immediate);
                    FEcue.Dispose();
                }
            }

            if (IGcue != null)
            {
                if (IGcue.IsDisposed == false)
                {
                    IGcue.Stop(AudioStopOptions.Immediate);
                    IGcue.Dispose();
                }
            }
        }

        /// <summary>
        /// Overwrites the save file with levelProgress, at most once until hasSaved is cleared.
        /// saveDevice must already have been set by storageSetup, since it is used without a check.
        /// </summary>
        public void saveProgress()
        {
            if (!hasSaved)
            {
                StorageContainer container = saveDevice.OpenContainer("BulletTrap");
                string filename = Path.Combine(container.Path, "TrapSave");

                // FileMode.Create replaces any existing save, so the file always holds a single
                // integer.
                FileStream fs = File.Open(filename, FileMode.Create);
                BinaryWriter br = new BinaryWriter(fs);

                br.Write(levelProgress);

                br.Close();
                fs.Close();

                container.Dispose();

                hasSaved = true;
            }
        }

        /// <summary>
        /// Switches to single-player on the frame pad one's Start goes down, then stores the state
        /// for the next edge test.
        /// </summary>
        public void updateSplash()
        {
            gamePadState = GamePad.GetState(PlayerIndex.One);
            GamePadButtons temp = gamePadState.Buttons;

            if (temp.Start == ButtonState.Pressed)
            {
                if (this.OldgamePadState.Buttons.Start == ButtonState.Released)
                {
                    this.state = GameState.SPlayerIG;
                }
            }



            OldgamePadState = gamePadState;
        }

        /// <summary>
        /// Toggles the pause menu on a Start press. It reads the pad states fetched earlier this
        /// frame by updateSPIG or updateMPIG, so it must run before those states are copied into
        /// the Old fields.
        /// </summary>
        public void pauseCheck()
        {
            GamePadButtons temp = gamePadState.Buttons;


            //PLAYER ONE
            if (temp.Start == ButtonState.Pressed)
            {
                GamePadButtons temp1 = OldgamePadState.Buttons;

                if (temp1.Start == ButtonState.Released)
                {
                    // Only the in-game states react; in any other state the press is consumed
                    // without effect.
                    if ((state == GameState.SPlayerIG) || (state == GameState.MPlayerIG))   
                    {
                        // Not paused, so open the pause screen.
                        if (this.MainMenu.FEstate == MenuController.FE_Substate.NoMenu)
                        {
                            this.MainMenu.FEstate = MenuController.FE_Substate.LV3PS;
                            audioComponent.PlayCue("FE_select_01");    
                        }
                        else
                        {
                            // Already in a menu: close it and resume. Both menu fields are reset
                            // so the menu sees no pending change.
                            this.MainMenu.FEstate = MenuController.FE_Substate.NoMenu;
                            this.MainMenu.FEoldState = MenuController.FE_Substate.NoMenu;
                            // The foreach casts every list item to gameComponent, so every entry
                            // in ComponentList must be one, or the cast throws.
                            foreach (gameComponent comp in ComponentList)
                            {
                                comp.Enabled = true;
                            }
                            // Resuming re-enabled every component, including the idle player two
                            // in solo play, so it is switched off again.
                            if (!CoOp && state == GameState.SPlayerIG)
                                player2b.Enabled = false;
                        }
                    }
                    // Pad one's press ends the check, so a Start press on pad two in the same
                    // frame is ignored.
                    return;
                }
            }

            //PLAYER TWO
            GamePadButtons temp2 = gamePadState2.Buttons;

            if (temp2.Start == ButtonState.Pressed)
            {
                if (this.OldgamePadState2.Buttons.Start == ButtonState.Released)
                {
                    // Pad two can pause only in co-op single-player or in multiplayer. In solo
                    // play, its Start press is left to ActivateCoOp, which runs after this.
                    if (((state == GameState.SPlayerIG) && (CoOp == true)) || state == GameState.MPlayerIG )
                    {
                        if (this.MainMenu.FEstate == MenuController.FE_Substate.NoMenu)
                        {
                            this.MainMenu.FEstate = MenuController.FE_Substate.LV3PS;
                            audioComponent.PlayCue("FE_select_01");
                        }
                        else
                        {
                            this.MainMenu.FEstate = MenuController.FE_Substate.NoMenu;
                            this.MainMenu.FEoldState = MenuController.FE_Substate.NoMenu;
                            foreach (gameComponent comp in ComponentList)
                            {
                                comp.Enabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Player two joins single-player by pressing Start. This turns player two and its shield,
        /// turret and health bar back on, hides the start marker and sets CoOp. Because pauseCheck
        /// runs first and ignores pad two while CoOp is false, the join press does not also pause
        /// the game.
        /// </summary>
        public void ActivateCoOp()
        {
            GamePadButtons temp2 = gamePadState2.Buttons;

            if (temp2.Start == ButtonState.Pressed)
            {
                if ((this.OldgamePadState2.Buttons.Start == ButtonState.Released) && (CoOp == false) && (state == GameState.SPlayerIG))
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
        }

        /// <summary>
        /// Single-player frame order: read both pads; apply deaths before the win and loss checks
        /// so they see this frame's health; handle input; then store the pad states for next
        /// frame's edge tests.
        /// </summary>
        public void updateSPIG()
        {
            gamePadState = GamePad.GetState(PlayerIndex.One);
            gamePadState2 = GamePad.GetState(PlayerIndex.Two);

            playerdead();
            checkLevelComplete();
            checkLevelFail();


            // Inputs
            pauseCheck();
            // Runs after pauseCheck, so the frame that turns CoOp on does not also pass through
            // the pause toggle.
            ActivateCoOp();

            // Must come last; copying earlier would make every press look like a held button.
            OldgamePadState = gamePadState;
            OldgamePadState2 = gamePadState2;
        }

        /// <summary>
        /// Multiplayer frame: like single-player, but with no co-op joining and no fail check,
        /// since checkMPLevelComplete decides the outcome from the players' alive flags.
        /// </summary>
        public void updateMPIG()
        {
            gamePadState = GamePad.GetState(PlayerIndex.One);
            gamePadState2 = GamePad.GetState(PlayerIndex.Two);

            playerdead();
            checkMPLevelComplete();

            pauseCheck();


            OldgamePadState = gamePadState;
            OldgamePadState2 = gamePadState2;
        }

        /// <summary>
        /// Disables the four boundary walls by moving their collision boxes; walls that are null
        /// are skipped.
        /// </summary>
        public void WallDestroy()
        {
            
            WallDestroyB(TopWall);
            
            WallDestroyB(BottomWall);
            
            WallDestroyB(LeftWall);
            
            WallDestroyB(RightWall);
            
        }

        /// <summary>
        /// Shrinks the wall's box to a 10-unit cube spanning -2010 to -2000 on every axis, so
        /// nothing near the arena can intersect it. The wall's model and its flags are left as they
        /// are.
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
        /// Applies a missile hit to one player whatever team fired the missile: the explosion
        /// starts, the missile dies, and the player loses 5 health.
        /// </summary>
        public void Testcollision(Missile missile, Player player1)
        {


            if (missile.colSphere.Intersects(player1.colSphere))
            {


                //beginning to set up some splat action

                missile.boom.Type = 1;
                missile.boom.alive = true;
                missile.alive = false;
                missile.flag = 0;

                // A player on 12 health goes to 7, then 2, then -3; playerdead acts as soon as
                // health is below 1.
                player1.health = player1.health - 5;
                audioComponent.PlayCue("Bullet_Hit");
            }
        }

        /// <summary>
        /// Tests one missile against every enemy in every node. Null nodes and null enemies are
        /// skipped, but the ENodes array itself must not be null.
        /// </summary>
        public void TestcollisionE(Missile missile, Node_Enemy[] ENodes)
        {
            
            foreach (Node_Enemy tempa in ENodes)
            {
                if (tempa != null)
                {
                    foreach (Enemy_Basic tempaa in tempa.Enemies)
                    {
                        if (tempaa != null)
                        {
                            if (missile.colSphere.Intersects(tempaa.colSphere))
                            {
                                // Only bulletTeam 0 and 9 hurt enemies; missiles with any other
                                // team pass through. The loops continue after a hit, so a missile
                                // overlapping two enemies damages both in one call.
                                switch (missile.bulletTeam)
                                {
                                    case 0:
                                    case 9:
                                    {
                                    missile.boom.Type = 1;
                                    missile.boom.alive = true;
                                    missile.alive = false;
                                    missile.flag = 0;

                                    // Ohealth keeps the value from before this hit.
                                    tempaa.Ohealth = tempaa.health;
                                    tempaa.health = tempaa.health - 5;
                                    audioComponent.PlayCue("Bullet_Hit");
                                    break;
                                    }
                                }
                            }
                        }
                    }

                }
            }


        }

        /// <summary>
        /// A missile from team 0 or 9 that touches a live pickup gives it to player1b or player2b
        /// respectively. The missile and the pickup are both removed, with no explosion. Other
        /// teams leave pickups alone.
        /// </summary>
        public void TestcollisionP(Missile missile, Pickup[] pickup)
        {

            foreach (Pickup tempa in pickup)
            {
                if(tempa.alive == true)
                {
                    if (missile.colSphere.Intersects(tempa.colSphere))
                    {
                        switch (missile.bulletTeam)
                        {
                            case 0:
                            {
                                player1b.PickUpRecieve(tempa.PickupID);
                                missile.alive = false;
                                missile.flag = 0;
                                tempa.alive = false;
                                audioComponent.PlayCue("pickup_01");
                                break;
                            }
                            case 9:
                            {
                                player2b.PickUpRecieve(tempa.PickupID);
                                missile.alive = false;
                                missile.flag = 0;
                                tempa.alive = false;
                                audioComponent.PlayCue("pickup_01");
                                break;
                            }

                    
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Runs every in-game frame, so a player whose health is below 1 stays dead; repeating the
        /// steps has no further effect.
        /// </summary>
        public void playerdead()
        {
            if (player1b.health < 1)
            {
                player1b.alive = false;
                player1b.colSphere.Radius = 0;
                // Player one's zero-radius sphere is also moved far away, to (0, 0, 5000).
                player1b.colSphere.Center = new Vector3(0, 0, 5000);
                player1b.Enabled = false;
            }


            if (player2b.health < 1)
            {
                player2b.alive = false;
                player2b.colSphere.Radius = 0;
                // Player two's sphere is shrunk but keeps its centre.
                player2b.Enabled = false;

            }
        }

        /// <summary>
        /// Moves a player between path nodes: team 1 uses NodesA and numNodesA, team 2 uses NodesB
        /// and numNodesB. While the player is at rest, a shoulder press sets a velocity toward the
        /// next or previous node. While moving, the player is snapped onto the target node once
        /// within 5 units of it on both X and Z.
        /// </summary>
        public void UpdatePlayerPos(Player player, GamePadState gamePadState, GamePadState OldgamePadState)
        {
            if (player.team == 1)
            {
                if (player.moving == false)
                {
                    GamePadButtons temp = gamePadState.Buttons;

                    if (temp.RightShoulder == ButtonState.Pressed)
                    {
                       
                        GamePadButtons temp1 = OldgamePadState.Buttons;
                        if (temp1.RightShoulder == ButtonState.Released)
                        {
                            // At rest CPlayerNode equals NPlayerNode, since every move sets both,
                            // so stepping from NPlayerNode advances from the current node. With
                            // numNodesA = 8, nodes 0 to 6 step forward; node 7 wraps to 0 only
                            // when NodeLoop is 1.
                            if (player.CPlayerNode >= 0 && player.CPlayerNode < numNodesA - 1)
                            {
                                audioComponent.PlayCue("PNode_move_01");
                                player.NPlayerNode = player.NPlayerNode + 1;
                                // A unit direction times 8 gives the same speed over every
                                // segment, whatever its length.
                                player.velocity = Vector3.Normalize(NodesA[player.NPlayerNode].position - player.position) * 8;
                                player.moving = true;
                                player.CPlayerNode = player.NPlayerNode;

                            }
                            else if (player.CPlayerNode == numNodesA - 1 && NodeLoop == 1)
                            {
                                audioComponent.PlayCue("PNode_move_01");
                                player.NPlayerNode = 0;
                                player.velocity = Vector3.Normalize(NodesA[player.NPlayerNode].position - player.position) * 8;
                                player.moving = true;
                                player.CPlayerNode = player.NPlayerNode;
                                }

                        }
                    }

                    if (temp.LeftShoulder == ButtonState.Pressed)
                    {
                        GamePadButtons temp1 = OldgamePadState.Buttons;
                        if (temp1.LeftShoulder == ButtonState.Released)
                        {

                            // Nodes 1 upward step back; node 0 wraps to the last node only when
                            // NodeLoop is 1.
                            if (player.CPlayerNode >= 1 && player.CPlayerNode < numNodesA)
                            {
                                audioComponent.PlayCue("PNode_move_01");
                                    player.NPlayerNode = player.NPlayerNode - 1;
                                    player.velocity = Vector3.Normalize(NodesA[player.NPlayerNode].position - player.position) * 8;
                                    player.moving = true;
                                    player.CPlayerNode = player.NPlayerNode;
                            }
                            else if (player.CPlayerNode == 0 && NodeLoop == 1)
                            {
                                audioComponent.PlayCue("PNode_move_01");
                                    player.NPlayerNode = (numNodesA - 1);
                                    player.velocity = Vector3.Normalize(NodesA[player.NPlayerNode].position - player.position) * 8;
                                    player.moving = true;
                                    player.CPlayerNode = player.NPlayerNode;
                                }

                        }
                    }

                




                }
                else
                {
                    // X and Z offsets from the target node; Y is neither compared nor snapped.
                    float A = player.position.X - NodesA[player.NPlayerNode].position.X;
                    float B = player.position.Z - NodesA[player.NPlayerNode].position.Z;

                    // Strict bounds: with the node at x = 100, a player at x = 96.5 gives A = -3.5
                    // and snaps (if Z is also close), while x = 95 gives -5 and keeps moving.
                    if (A < 5 && B < 5 && A > -5 && B > -5)
                    {
                        player.position.X = NodesA[player.NPlayerNode].position.X;
                        player.position.Z = NodesA[player.NPlayerNode].position.Z;
                        player.moving = false;
                    }
                }
            }



            // Same scheme as team 1, applied to NodesB and numNodesB.
            if (player.team == 2)
            {
                if (player.moving == false)
                {
                    GamePadButtons temp = gamePadState.Buttons;

                    if (temp.RightShoulder == ButtonState.Pressed)
                    {
                        GamePadButtons temp1 = OldgamePadState.Buttons;
                        if (temp1.RightShoulder == ButtonState.Released)
                        {

                            if (player.CPlayerNode >= 0 && player.CPlayerNode < numNodesB - 1)
                            {
                                audioComponent.PlayCue("PNode_move_01");
                                player.NPlayerNode = player.NPlayerNode + 1;
                                player.velocity = Vector3.Normalize(NodesB[player.NPlayerNode].position - player.position) * 8;  // The "8" determines player speed
                                player.moving = true;
                                player.CPlayerNode = player.NPlayerNode;

                            }
                            else if (player.CPlayerNode == numNodesB - 1 && NodeLoop == 1)
                            {
                                audioComponent.PlayCue("PNode_move_01");
                                player.NPlayerNode = 0;
                                player.velocity = Vector3.Normalize(NodesB[player.NPlayerNode].position - player.position) * 8;  // The "8" determines player speed
                                player.moving = true;
                                player.CPlayerNode = player.NPlayerNode;
                            }
                        }
                    }

                    if (temp.LeftShoulder == ButtonState.Pressed)
                    {
                        if (OldgamePadState.Buttons.LeftShoulder == ButtonState.Released)
                        {

                            if (player.CPlayerNode >= 1 && player.CPlayerNode < numNodesB)
                            {
                                audioComponent.PlayCue("PNode_move_01");
                                player.NPlayerNode = player.NPlayerNode - 1;
                                player.velocity = Vector3.Normalize(NodesB[player.NPlayerNode].position - player.position) * 8;  // The "8" determines player speed
                                player.moving = true;
                                player.CPlayerNode = player.NPlayerNode;
                            }
                            else if (player.CPlayerNode == 0 && NodeLoop == 1)
                            {
                                audioComponent.PlayCue("PNode_move_01");
                                player.NPlayerNode = (numNodesB - 1);
                                player.velocity = Vector3.Normalize(NodesB[player.NPlayerNode].position - player.position) * 8;  // The "8" determines player speed
                                player.moving = true;
                                player.CPlayerNode = player.NPlayerNode;
                            }
                        }
                    }
                }
                else
                {
                    // Same arrival test as team 1, against NodesB.
                    float A = player.position.X - NodesB[player.NPlayerNode].position.X;
                    float B = player.position.Z - NodesB[player.NPlayerNode].position.Z;

                    if (A < 5 && B < 5 && A > -5 && B > -5)
                    {
                        player.position.X = NodesB[player.NPlayerNode].position.X;
                        player.position.Z = NodesB[player.NPlayerNode].position.Z;
                        player.moving = false;
                    }
                }
            }
        }


        /// <summary>
        /// Counts non-null enemy nodes that have no enemies left. The counter can equal
        /// numOfEnemyNodes at only one point in the loop, so levelEndDelay rises at most once per
        /// frame. After more than 120 such frames, victory plays and the state becomes SPlayerWS.
        /// </summary>
        public void checkLevelComplete()
        {

            int temp = 0;

            foreach (Node_Enemy tempa in ENodes)
            {
                if (tempa != null)
                {
                    if (tempa.numELeft == 0)
                    {
                        temp++;
                        // With numOfEnemyNodes at 3 and three nodes cleared, the delay rises by
                        // one each frame; on the 121st frame the win takes effect.
                        if (temp == numOfEnemyNodes)
                        {
                            levelEndDelay++;
                            if (levelEndDelay > 120)
                            {
                                soundClean();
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
        /// Switches to the defeat state after a delay once every active player has no health left.
        /// </summary>
        public void checkLevelFail()
        {
            // In co-op both players must be down, and the delay is over 120 frames.
            if (CoOp == true)
            {
                if (player1b.health <= 0 && player2b.health <= 0)
                {
                    levelEndDelay++;
                    if (levelEndDelay > 120)
                    {
                        soundClean();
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
                    // Solo defeat waits longer, over 180 frames, which is about three seconds at
                    // 60 updates a second.
                    if (levelEndDelay > 180)
                    {
                        soundClean();
                        audioComponent.PlayCue("FE_Defeat");
                        state = GameState.SPlayerDS;
                        levelEndDelay = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Ends a multiplayer match once either player is not alive. On every such frame it
        /// disables all level components, which freezes play. After more than 120 frames it hides,
        /// removes and clears them and picks the result state.
        /// </summary>
        public void checkMPLevelComplete()
        {
            if ((player1b.alive == false) || (player2b.alive == false))
            {
                foreach (DrawableGameComponent tempa in ComponentList)
                {
                    tempa.Enabled = false;
                }
                levelEndDelay++;
                if (levelEndDelay > 120)
                {
                    foreach (DrawableGameComponent tempa in ComponentList)
                    {
                        tempa.Visible = false;
                        Components.Remove(tempa);
                    }
                    ComponentList.Clear();

                    // If both players died, player two is checked first, so the result is a
                    // player-one win.
                    if (player2b.alive == false)
                    {
                        soundClean();
                        audioComponent.PlayCue("FE_Victory");
                        state = GameState.MPlayer1W;
                    }
                    else if (player1b.alive == false)
                    {
                        soundClean();
                        audioComponent.PlayCue("FE_Victory");
                        state = GameState.MPlayer2W;
                    }

                    levelEndDelay = 0;
                
                }

                
                
            }
        }

        #region Draw Methods
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>

        protected override void Draw(GameTime gameTime)
        {
            // Drawing order: Watcher, background, nodes and the marker are drawn directly, and
            // then the registered components draw in base.Draw.
            graphics.GraphicsDevice.Clear(Color.Black);

            DrawGameComponentB(Watcher);

            // Only affects how the background is ordered among the registered components drawn in
            // base.Draw.
            Background.DrawOrder = 8;
            
            

            DrawGameComponent(Background);
            // The node arrays stay null until the first level is set up, so both are checked
            // first.
            if (NodesA != null)
            {
                foreach (gameComponent tempa in NodesA)
                {
                    if (tempa.Visible)
                    {
                        DrawGameComponent(tempa);
                    }
                }
            }
            if (NodesB != null)
            {
                foreach (gameComponent tempa in NodesB)
                {
                    if (tempa.Visible)
                    {
                        DrawGameComponent(tempa);
                    }
                }
            }

            // P2PS keeps its reference after teardown but is hidden then, so this skips it.
            if ((P2PS != null) && (P2PS.Visible))
            {
                DrawGameComponent(P2PS);
            }

            base.Draw(gameTime);
        }

        /// <summary>
        /// Every mesh effect is cast to BasicEffect by the foreach, so this model must use
        /// BasicEffect or the cast throws.
        /// </summary>
        void DrawGameObject(GameObject gameObject)
        {
            foreach (ModelMesh mesh in gameObject.model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {

                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;

                    // World matrix is rotation (yaw from Y, pitch from X, roll from Z), then
                    // uniform scale, then translation to position.
                    effect.World = Matrix.CreateFromYawPitchRoll(
                    gameObject.rotation.Y,
                    gameObject.rotation.X,
                    gameObject.rotation.Z) *
                    Matrix.CreateScale(gameObject.scale) *
                    Matrix.CreateTranslation(gameObject.position);

                    effect.Projection = camera.projection;
                    effect.View = camera.view;

                }
                mesh.Draw();
            }

        }

        /// <summary>
        /// Draws one explosion particle with the emitter's model; the particle supplies rotation,
        /// scale and position, and BrightAdjust brightens it.
        /// </summary>
        public void DrawExplosion(ref Particle particle, Explosion Emmiter)
        {

            foreach (ModelMesh mesh in Emmiter.model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {

                    effect.EmissiveColor = this.BrightAdjust;

                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;

                    effect.World = Matrix.CreateFromYawPitchRoll(
                    particle.rotation.Y,
                    particle.rotation.X,
                    particle.rotation.Z) *
                    Matrix.CreateScale(particle.scale) *
                    Matrix.CreateTranslation(particle.position);

                    effect.Projection = camera.projection;
                    effect.View = camera.view;

                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Same as DrawExplosion, but for a trail particle and its emitter's model.
        /// </summary>
        public void DrawPTrail(ref Particle particle, Partical_Trail Emmiter)
        {

            foreach (ModelMesh mesh in Emmiter.model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {

                    effect.EmissiveColor = this.BrightAdjust;

                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;

                    effect.World = Matrix.CreateFromYawPitchRoll(
                    particle.rotation.Y,
                    particle.rotation.X,
                    particle.rotation.Z) *
                    Matrix.CreateScale(particle.scale) *
                    Matrix.CreateTranslation(particle.position);

                    effect.Projection = camera.projection;
                    effect.View = camera.view;

                }
                mesh.Draw();
            }
        }



        /// <summary>
        /// Draws with the model's own effect rather than BasicEffect. Each mesh effect must have a
        /// Default technique and a WorldViewProj parameter.
        /// </summary>
        public void DrawGameComponentB(GameObject test)
        {

            #region Standard Effect
            foreach (ModelMesh mesh in test.model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.CurrentTechnique = effect.Techniques["Default"];
                    // Passes world times (view times projection), the order XNA's row-vector
                    // matrices use to take model space to clip space.
                    effect.Parameters["WorldViewProj"].SetValue(Matrix.Multiply(Matrix.CreateFromYawPitchRoll(
                    test.rotation.Y,
                    test.rotation.X,
                    test.rotation.Z) *
                    Matrix.CreateScale(test.scale) *
                    Matrix.CreateTranslation(test.position),
                        Matrix.Multiply(camera.view, camera.projection)));


                }
                mesh.Draw();
            }

            #endregion 
        }

        /// <summary>
        /// Like DrawGameComponentB, each mesh effect must have a Default technique and a
        /// WorldViewProj parameter.
        /// </summary>
        public void DrawGameComponentGlow(gameComponent test)
        {

            #region Standard Effect
            foreach (ModelMesh mesh in test.model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.CurrentTechnique = effect.Techniques["Default"];
                    effect.Parameters["WorldViewProj"].SetValue(Matrix.Multiply(camera.view,
                        Matrix.Multiply(camera.projection, Matrix.CreateFromYawPitchRoll(
                    test.rotation.Y,
                    test.rotation.X,
                    test.rotation.Z) *
                    Matrix.CreateScale(test.scale) *
                    Matrix.CreateTranslation(test.position))));

                    effect.Begin();
                    effect.End();
                }
                mesh.Draw();
            }
            #endregion
        }

        /// <summary>
        /// Components with no model are skipped; otherwise every mesh effect must be a BasicEffect.
        /// </summary>
        public void DrawGameComponent(gameComponent playerc)
        {
               if (playerc.model != null)
               {
            // Draws the model
                   foreach (ModelMesh mesh in playerc.model.Meshes)
            {
                // Lighting and matrices are set on every draw, since effects on a shared model
                // keep whatever the last caller set.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    //normal lighting effects...
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;

                    effect.World = Matrix.CreateFromYawPitchRoll(
                        playerc.rotation.Y,
                        playerc.rotation.X,
                        playerc.rotation.Z) *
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
        /// Draws text with a shadow so it's readable
        /// in bright parts of the background.

        /// </summary>
        /// <param name="text">Text to draw on the screen</param>
        /// <param name="textColor">color of the text</param>
        /// <param name="X">X coordinate of the text</param>
        /// <param name="Y">Y coordinate of the text</param>
        private void DrawString(string text, Color textColor, float X, float Y)
        {
            // Backup variable
            int i;

            // create the shading position
            Vector2 myPosition = new Vector2(X, Y);

            // color
            Color myColor = new Color(0, 0, 0, 20);

                       

            // Ten faint black copies (alpha 20 of 255) stepped 1 pixel down-right each time build
            // a soft shadow. From X = 100, Y = 50 they cover 100 to 109; five half-brightness
            // copies follow at 110 to 114, and the full colour lands at (115, 65). The caller must
            // be inside a spriteBatch Begin/End pair.
            for (i = 0; i < 10; i++)  // strong shading and soft shading edge
            {
                spriteBatch.DrawString(font, text, myPosition, myColor);

                // move shading on position
                myPosition.X = myPosition.X + 1;
                myPosition.Y = myPosition.Y + 1;
            }


            // now the color
            myColor = new Color((byte)(textColor.R / 2), (byte)(textColor.G / 2), (byte)(textColor.B / 2));

            // Each channel is halved, so pure red 255 becomes 127, giving a darker rim under the
            // final bright copy.
            for (i = 0; i < 5; i++) //this draws colour of text prior to bright colour
            {
                spriteBatch.DrawString(font, text, myPosition, myColor);

                // move forward the position
                myPosition.X = myPosition.X + 1;
                myPosition.Y = myPosition.Y + 1;
            }

            // draw on the last position the bright color
            spriteBatch.DrawString(font, text, myPosition, textColor);
        }
        #endregion
    }

}
