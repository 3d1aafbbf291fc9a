/*
 * Loads every model the game uses through the Game1 content manager and keeps each one in a public
 * field, so other components read these shared instances instead of loading their own. All loading
 * happens in the constructor, so the content manager must be usable before this component is
 * created. The game passed in must be a Game1, or the casts throw. Update is empty and Draw only
 * calls the base, so this component holds assets and does no per-frame work of its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Bullet_Trap
{
    // This is just a place for us to chuck all of the models into
    public class ModelDump : gameComponent
    {
        /// <summary>
        /// Front-end and menu models. Most of these fields load the asset with the same name under
        /// Models; the exceptions are noted at their loads.
        /// </summary>
        public Model FE_Radiation_Burn;
        public Model FE_Title;
        public Model FE_Press_Start;
        public Model FE_Mission_Mode;
        public Model FE_VS_Mode;
        public Model FE_Instructions;
        public Model FE_Quit;
        public Model FE_GameDone;
        public Model FE_Credits;
        public Model FE_Advert;
        public Model FE_Controls;
        //FrontEndS
        public Model FE_Stage;
        /// <summary>
        /// These difficulty fields load assets spelled FE_EASY, FE_NORMAL and FE_HARD. The asset
        /// names, not the field names, must match the content.
        /// </summary>
        public Model FE_Easy;
        public Model FE_Normal;
        public Model FE_Hard;
        public Model FE_Back;
        public Model FE_Continue;
        public Model FE_Victory;
        public Model FE_Defeat;
        public Model FE_Retry;
        public Model FE_P1_Wins;
        public Model FE_P2_Wins;
        public Model FE_VictoryR;
        public Model FE_VictoryB;
        public Model FE_DefeatR;
        public Model FE_DefeatB;
        public Model FE_DefeatSP; // Have made it is called for completing stage BUT not wiping out wave
        public Model PA_Victory; // Backdrop for endgames
        public Model FE_P2Start;

        /// <summary>
        /// Digit models for 0 to 9. The fields carry an R suffix, but they load the plain FE_0
        /// through FE_9 assets.
        /// </summary>
        public Model FE_0R;
        public Model FE_1R;
        public Model FE_2R;
        public Model FE_3R;
        public Model FE_4R;
        public Model FE_5R;
        public Model FE_6R;
        public Model FE_7R;
        public Model FE_8R;
        public Model FE_9R;

        // Power up ports
        public Model PUstandard;
        /// <summary>
        /// Power-up models. Every one loads a _Red asset whose name differs from the field; for
        /// example, PUtriParrallel comes from TriPar_Red and PUHealth from Armour_Red.
        /// </summary>
        public Model PUtriParrallel;
        public Model PUtriShot;
        public Model PUfatCannon;
        public Model PUexplosive;
        public Model PUwallCannon;
        public Model PUHealth;

        // Player Bullets
        public Model StdBullet; // Default Bullets
        /// <summary>
        /// Player bullet models. Several of these fields share one asset, as shown at their loads.
        /// </summary>
        public Model TrPrBullet;
        public Model TrShtBullet;
        public Model FtCnBullet;
        public Model XplBullet;
        public Model WllBullet;

        // Player Bullets - Enemy
        public Model StdBulletB;
        /// <summary>
        /// Second bullet set, loaded from the B-suffixed assets. As with the first set, the first
        /// three fields share a single asset.
        /// </summary>
        public Model TrPrBulletB;
        public Model TrShtBulletB;
        public Model FtCnBulletB;
        public Model XplBulletB;
        public Model WllBulletB;

        // Enemy Bullets
        public Model StdBulletE; // Default Bullets
        /// <summary>
        /// The E fields have their own assets, Bullet_DefE and Bullet_Missile_E, and share none
        /// with the player sets.
        /// </summary>
        public Model XplBulletE; // Explosive Bullet

        //Pink bullet
        public Model StdBulletP; // Gold Power Bullet

        // Trails
        public Model TrailR;
        /// <summary>
        /// Trail models, loaded from the Particle_Def assets with the matching suffix letter.
        /// </summary>
        public Model TrailB;
        public Model TrailE;
        public Model TrailD;
        public Model TrailP;

        // Explosions
        public Model ExploW;
        /// <summary>
        /// Explosion models, loaded from the Particle_Boom assets with the matching suffix letter.
        /// </summary>
        public Model ExploY;
        public Model ExploR;
        public Model ExploD;

        // TILE EXTRAS
        public Model Tile_Junk;

        /// <summary>
        /// Shield models, one per colour, each loaded from the asset with the same name.
        /// </summary>
        public Model Shield_Red;
        public Model Shield_Blue;
        public Model Shield_Green;
        public Model Shield_White;

        // Background
        public Model BackdropFarE;
        /// <summary>
        /// Far backdrop models, each loaded from the asset with the same name.
        /// </summary>
        public Model BackdropFarP;
        public Model BackdropFarB;
        public Model BackdropFarR;
        public Model BackdropFarW;

        /// <summary>
        /// Construction returns only after every field holds a loaded model. A missing asset makes
        /// Content.Load throw, so the constructor fails rather than leaving a field null.
        /// </summary>
        public ModelDump(Game game)
            : base(game)
        {
            // Sets the position inherited from gameComponent to the origin. Nothing in this class
            // changes it afterwards.
            position = Vector3.Zero;

            // Every load casts Game to Game1 to reach its Content manager. The asset path is
            // relative to that manager's root directory.
            FE_Radiation_Burn = ((Game1)Game).Content.Load<Model>("Models/FE_Radiation_Burn");
            FE_Title = ((Game1)Game).Content.Load<Model>("Models/FE_Title");
            FE_Press_Start = ((Game1)Game).Content.Load<Model>("Models/FE_Press_Start");
            FE_Mission_Mode = ((Game1)Game).Content.Load<Model>("Models/FE_Mission_Mode");
            FE_VS_Mode = ((Game1)Game).Content.Load<Model>("Models/FE_VS_Mode");
            FE_Instructions = ((Game1)Game).Content.Load<Model>("Models/FE_Instructions");
            FE_Quit = ((Game1)Game).Content.Load<Model>("Models/FE_Quit");
            FE_GameDone = ((Game1)Game).Content.Load<Model>("Models/FE_GameDone");
            FE_Credits = ((Game1)Game).Content.Load<Model>("Models/FE_Credits");
            FE_Advert = ((Game1)Game).Content.Load<Model>("Models/FE_Advert");
            FE_Stage = ((Game1)Game).Content.Load<Model>("Models/FE_Stage");
            FE_Easy = ((Game1)Game).Content.Load<Model>("Models/FE_EASY");
            FE_Normal = ((Game1)Game).Content.Load<Model>("Models/FE_NORMAL");
            FE_Hard = ((Game1)Game).Content.Load<Model>("Models/FE_HARD");
            FE_Back = ((Game1)Game).Content.Load<Model>("Models/FE_Back");
            FE_Continue = ((Game1)Game).Content.Load<Model>("Models/FE_Continue");
            FE_Victory = ((Game1)Game).Content.Load<Model>("Models/FE_Victory");
            FE_Defeat = ((Game1)Game).Content.Load<Model>("Models/FE_Defeat");
            FE_Retry = ((Game1)Game).Content.Load<Model>("Models/FE_Retry");
            FE_P1_Wins = ((Game1)Game).Content.Load<Model>("Models/FE_P1_Wins");
            FE_P2_Wins = ((Game1)Game).Content.Load<Model>("Models/FE_P2_Wins");
            // FE_Controls and FE_P2Start are loaded after the fields declared below them. The
            // order does not matter, because each Load call stands on its own.
            FE_Controls = ((Game1)Game).Content.Load<Model>("Models/FE_Controls");
            FE_P2Start = ((Game1)Game).Content.Load<Model>("Models/FE_P2Start");

            // Each digit field FE_NR loads Models/FE_N, so FE_7R, for example, holds the FE_7
            // model.
            FE_0R = ((Game1)Game).Content.Load<Model>("Models/FE_0");

            FE_1R = ((Game1)Game).Content.Load<Model>("Models/FE_1");

            FE_2R = ((Game1)Game).Content.Load<Model>("Models/FE_2");

            FE_3R = ((Game1)Game).Content.Load<Model>("Models/FE_3");

            FE_4R = ((Game1)Game).Content.Load<Model>("Models/FE_4");

            FE_5R = ((Game1)Game).Content.Load<Model>("Models/FE_5");

            FE_6R = ((Game1)Game).Content.Load<Model>("Models/FE_6");

            FE_7R = ((Game1)Game).Content.Load<Model>("Models/FE_7");

            FE_8R = ((Game1)Game).Content.Load<Model>("Models/FE_8");

            FE_9R = ((Game1)Game).Content.Load<Model>("Models/FE_9");

            // The red and blue victory and defeat variants, FE_DefeatSP and the PA_Victory
            // backdrop each load the asset with the same name.
            FE_VictoryR = ((Game1)Game).Content.Load<Model>("Models/FE_VictoryR");
            FE_VictoryB = ((Game1)Game).Content.Load<Model>("Models/FE_VictoryB");
            FE_DefeatR = ((Game1)Game).Content.Load<Model>("Models/FE_DefeatR");
            FE_DefeatB = ((Game1)Game).Content.Load<Model>("Models/FE_DefeatB");
            FE_DefeatSP = ((Game1)Game).Content.Load<Model>("Models/FE_DefeatSP");
            PA_Victory = ((Game1)Game).Content.Load<Model>("Models/PA_Victory");
            

            // Field and asset names differ throughout this block. To change a power-up's model,
            // edit the path here, not the field name.
            PUstandard = ((Game1)Game).Content.Load<Model>("Models/Turret_Red");
            PUtriParrallel = ((Game1)Game).Content.Load<Model>("Models/TriPar_Red");
            PUtriShot = ((Game1)Game).Content.Load<Model>("Models/TriShot_Red");
            PUfatCannon = ((Game1)Game).Content.Load<Model>("Models/FatCan_Red");
            PUexplosive = ((Game1)Game).Content.Load<Model>("Models/Explo_Red");
            PUwallCannon = ((Game1)Game).Content.Load<Model>("Models/Wall_Red");
            PUHealth = ((Game1)Game).Content.Load<Model>("Models/Armour_Red");

            // Bullet_Def is requested three times in a row. The content manager caches assets by
            // name, so the three fields end up holding the same Model instance.
            StdBullet = ((Game1)Game).Content.Load<Model>("Models/Bullet_Def");
            TrPrBullet = ((Game1)Game).Content.Load<Model>("Models/Bullet_Def");
            TrShtBullet = ((Game1)Game).Content.Load<Model>("Models/Bullet_Def");
            FtCnBullet = ((Game1)Game).Content.Load<Model>("Models/Bullet_FatCannon_R");
            XplBullet = ((Game1)Game).Content.Load<Model>("Models/Bullet_Missile_R");
            WllBullet = ((Game1)Game).Content.Load<Model>("Models/Bullet_Wll");

            // Same pattern for the B set: the first three fields share Bullet_DefB, and the fat
            // cannon and missile fields use the _B assets.
            StdBulletB = ((Game1)Game).Content.Load<Model>("Models/Bullet_DefB"); // Enemy Bullet
            TrPrBulletB = ((Game1)Game).Content.Load<Model>("Models/Bullet_DefB"); // Enemy Bullet
            TrShtBulletB = ((Game1)Game).Content.Load<Model>("Models/Bullet_DefB"); // Enemy Bullet
            FtCnBulletB = ((Game1)Game).Content.Load<Model>("Models/Bullet_FatCannon_B"); // Enemy Bullet
            XplBulletB = ((Game1)Game).Content.Load<Model>("Models/Bullet_Missile_B"); // Enemy Bullet
            WllBulletB = ((Game1)Game).Content.Load<Model>("Models/Bullet_WllB");

            StdBulletE = ((Game1)Game).Content.Load<Model>("Models/Bullet_DefE");
            XplBulletE = ((Game1)Game).Content.Load<Model>("Models/Bullet_Missile_E");

            // The pink bullet field is loaded from its own Bullet_DefP asset.
            StdBulletP = ((Game1)Game).Content.Load<Model>("Models/Bullet_DefP");

            // The five trail fields are loaded in the same order as their declarations, each from
            // its own Particle_Def asset.
            TrailR = ((Game1)Game).Content.Load<Model>("Models/Particle_Def_R");
            TrailB = ((Game1)Game).Content.Load<Model>("Models/Particle_Def_B");
            TrailE = ((Game1)Game).Content.Load<Model>("Models/Particle_Def_E");
            TrailD = ((Game1)Game).Content.Load<Model>("Models/Particle_Def_D");
            TrailP = ((Game1)Game).Content.Load<Model>("Models/Particle_Def_P");

            ExploW = ((Game1)Game).Content.Load<Model>("Models/Particle_Boom_W");
            ExploY = ((Game1)Game).Content.Load<Model>("Models/Particle_Boom_Y");
            ExploR = ((Game1)Game).Content.Load<Model>("Models/Particle_Boom_R");
            ExploD = ((Game1)Game).Content.Load<Model>("Models/Particle_Boom_D");

            // Tile_Junk is the only tile extra, and it loads the asset of the same name.
            Tile_Junk = ((Game1)Game).Content.Load<Model>("Models/Tile_Junk");

            Shield_Red = ((Game1)Game).Content.Load<Model>("Models/Shield_Red");
            Shield_Blue = ((Game1)Game).Content.Load<Model>("Models/Shield_Blue");
            Shield_Green = ((Game1)Game).Content.Load<Model>("Models/Shield_Green");
            Shield_White = ((Game1)Game).Content.Load<Model>("Models/Shield_White");

            // Background
            BackdropFarE = ((Game1)Game).Content.Load<Model>("Models/BackdropFarE");
            // The remaining backdrop loads follow the same naming pattern as BackdropFarE above.
            BackdropFarP = ((Game1)Game).Content.Load<Model>("Models/BackdropFarP");
            BackdropFarB = ((Game1)Game).Content.Load<Model>("Models/BackdropFarB");
            BackdropFarR = ((Game1)Game).Content.Load<Model>("Models/BackdropFarR");
            BackdropFarW = ((Game1)Game).Content.Load<Model>("Models/BackdropFarW");
        }

        /// <summary>
        /// Only runs the base initialization; the models are already loaded by the time Initialize
        /// is called.
        /// </summary>
        public override void Initialize()
        {

            base.Initialize();
        }

        /// <summary>
        /// Overrides Update without calling base.Update, so any per-frame work in gameComponent is
        /// skipped for this holder.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Nothing to do here!
        }

        /// <summary>
        /// Only runs the base draw; this component adds no drawing of its own.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }



    }
}
