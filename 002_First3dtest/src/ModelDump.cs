/*
 * The constructor loads every shared model once through the game's content manager and exposes
 * each one as a public field, so other code can use a model without loading it again. Nothing is
 * loaded later, so no field is set until the constructor has finished. If any asset under Models
 * is missing, Content.Load throws out of the constructor. Update is empty and does not call the
 * base Update, while Initialize and Draw only pass through to the base.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace First3d_test
{
/*
 * This class has no use singular to the functional camera, it is simply an object holder.
 * It allows the content to be loaded in it, and then accessed from the Game1 class.
 */
    public class ModelDump : gameComponent
    {   
        /// <summary>
        /// Front end text models; each one is filled from the asset of the same name.
        /// </summary>
        public Model FE_Radiation_Burn;
        public Model FE_Title;
        public Model FE_Press_Start;
        public Model FE_Mission_Mode;
        public Model FE_VS_Mode;
        public Model FE_Instructions;
        public Model FE_Quit;
        public Model FE_Controls;
        public Model FE_Stage;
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
        public Model FE_DefeatSP;
        public Model FE_P2Start;
        /// <summary>
        /// Digit models: FE_0R to FE_9R load the assets FE_0 to FE_9, so the field's digit matches
        /// the asset's digit; for example, FE_7R comes from Models\\FE_7.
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
        /// <summary>
        /// Power-up models, all loaded from assets ending in _Red; PUHealth loads Armour_Red, not
        /// an asset named after the field.
        /// </summary>
        public Model PUstandard;
        public Model PUtriParrallel;
        public Model PUtriShot;
        public Model PUfatCannon;
        public Model PUexplosive;
        public Model PUwallCannon;
        public Model PUHealth;
        /// <summary>
        /// Bullet models for the red set; StdBullet, TrPrBullet and TrShtBullet all load
        /// Bullet_Def.
        /// </summary>
        public Model StdBullet;
        public Model TrPrBullet;
        public Model TrShtBullet;
        public Model FtCnBullet;
        public Model XplBullet;
        public Model WllBullet;
        /// <summary>
        /// Blue counterparts of the bullet fields above, loaded from assets ending in B or _B.
        /// </summary>
        public Model StdBulletB;
        public Model TrPrBulletB;
        public Model TrShtBulletB;
        public Model FtCnBulletB;
        public Model XplBulletB;
        public Model WllBulletB;
        /// <summary>
        /// Two more standard bullet variants, loaded from Bullet_DefE and Bullet_DefP.
        /// </summary>
        public Model StdBulletE;
        public Model StdBulletP;
        /// <summary>
        /// Trail particle models, one for each letter, from the Particle_Def assets.
        /// </summary>
        public Model TrailR;
        public Model TrailB;
        public Model TrailE;
        public Model TrailD;
        public Model TrailP;
        /// <summary>
        /// Explosion particle models from the Particle_Boom assets.
        /// </summary>
        public Model ExploW;
        public Model ExploY;
        public Model ExploR;
        public Model ExploD;
        /// <summary>
        /// Shield models in four colours.
        /// </summary>
        public Model Shield_Red;
        public Model Shield_Blue;
        public Model Shield_Green;
        public Model Shield_White;
        
        /// <summary>
        /// The loads run here one after another; if one fails, the exception leaves the constructor
        /// and no instance is created.
        /// </summary>
        public ModelDump(Game game)
            : base(game)
        {
            position = Vector3.Zero;

            //FRONT END IMPORTS
            FE_Radiation_Burn = Game.Content.Load<Model>("Models\\FE_Radiation_Burn");
            FE_Title = Game.Content.Load<Model>("Models\\FE_Title");
            FE_Press_Start = Game.Content.Load<Model>("Models\\FE_Press_Start");
            FE_Mission_Mode = Game.Content.Load<Model>("Models\\FE_Mission_Mode");
            FE_VS_Mode = Game.Content.Load<Model>("Models\\FE_VS_Mode");
            FE_Instructions = Game.Content.Load<Model>("Models\\FE_Instructions");
            FE_Quit = Game.Content.Load<Model>("Models\\FE_Quit");
            FE_Stage = Game.Content.Load<Model>("Models\\FE_Stage");
            FE_Back = Game.Content.Load<Model>("Models\\FE_Back");
            FE_Continue = Game.Content.Load<Model>("Models\\FE_Continue");
            FE_Victory = Game.Content.Load<Model>("Models\\FE_Victory");
            FE_Defeat = Game.Content.Load<Model>("Models\\FE_Defeat");
            FE_Retry = Game.Content.Load<Model>("Models\\FE_Retry");
            FE_P1_Wins = Game.Content.Load<Model>("Models\\FE_P1_Wins");
            FE_P2_Wins = Game.Content.Load<Model>("Models\\FE_P2_Wins");
            FE_Controls = Game.Content.Load<Model>("Models\\FE_Controls");
            // FE_Controls and FE_P2Start load after the others, not in declaration order; the
            // order of loads has no effect on which model each field gets.
            FE_P2Start = Game.Content.Load<Model>("Models\\FE_P2Start");

            FE_0R = Game.Content.Load<Model>("Models\\FE_0");
            FE_1R = Game.Content.Load<Model>("Models\\FE_1");
            FE_2R = Game.Content.Load<Model>("Models\\FE_2");
            FE_3R = Game.Content.Load<Model>("Models\\FE_3");
            FE_4R = Game.Content.Load<Model>("Models\\FE_4");
            FE_5R = Game.Content.Load<Model>("Models\\FE_5");
            FE_6R = Game.Content.Load<Model>("Models\\FE_6");
            FE_7R = Game.Content.Load<Model>("Models\\FE_7");
            FE_8R = Game.Content.Load<Model>("Models\\FE_8");
            FE_9R = Game.Content.Load<Model>("Models\\FE_9");
            FE_VictoryR = Game.Content.Load<Model>("Models\\FE_VictoryR");
            FE_VictoryB = Game.Content.Load<Model>("Models\\FE_VictoryB");
            FE_DefeatR = Game.Content.Load<Model>("Models\\FE_DefeatR");
            FE_DefeatB = Game.Content.Load<Model>("Models\\FE_DefeatB");
            FE_DefeatSP = Game.Content.Load<Model>("Models\\FE_DefeatSP");

            //PowerUps
            PUstandard = Game.Content.Load<Model>("Models\\Turret_Red");
            PUtriParrallel = Game.Content.Load<Model>("Models\\TriPar_Red");
            PUtriShot = Game.Content.Load<Model>("Models\\TriShot_Red");
            PUfatCannon = Game.Content.Load<Model>("Models\\FatCan_Red");
            PUexplosive = Game.Content.Load<Model>("Models\\Explo_Red");
            PUwallCannon = Game.Content.Load<Model>("Models\\Wall_Red");
            PUHealth = Game.Content.Load<Model>("Models\\Armour_Red");

            //Bullets
            StdBullet = Game.Content.Load<Model>("Models\\Bullet_Def");
            // This uses the same asset name as StdBullet. The content manager caches by asset
            // name, so the three fields share one Model object and a change made through one is
            // seen through the others.
            TrPrBullet = Game.Content.Load<Model>("Models\\Bullet_Def");
            TrShtBullet = Game.Content.Load<Model>("Models\\Bullet_Def");
            FtCnBullet = Game.Content.Load<Model>("Models\\Bullet_FatCannon_R");
            XplBullet = Game.Content.Load<Model>("Models\\Bullet_Missile_R");
            WllBullet = Game.Content.Load<Model>("Models\\Bullet_Wll");

            //Blue Bullets
            StdBulletB = Game.Content.Load<Model>("Models\\Bullet_DefB");
            // This uses the same shared Bullet_DefB asset as StdBulletB, so these blue fields also
            // point at one cached Model.
            TrPrBulletB = Game.Content.Load<Model>("Models\\Bullet_DefB");
            TrShtBulletB = Game.Content.Load<Model>("Models\\Bullet_DefB");
            FtCnBulletB = Game.Content.Load<Model>("Models\\Bullet_FatCannon_B");
            XplBulletB = Game.Content.Load<Model>("Models\\Bullet_Missile_B");
            WllBulletB = Game.Content.Load<Model>("Models\\Bullet_WllB");

            StdBulletE = Game.Content.Load<Model>("Models\\Bullet_DefE");
            StdBulletP = Game.Content.Load<Model>("Models\\Bullet_DefP");

            //Bullet Trail
            TrailR = Game.Content.Load<Model>("Models\\Particle_Def_R");
            TrailB = Game.Content.Load<Model>("Models\\Particle_Def_B");
            TrailE = Game.Content.Load<Model>("Models\\Particle_Def_E");
            TrailD = Game.Content.Load<Model>("Models\\Particle_Def_D");
            TrailP = Game.Content.Load<Model>("Models\\Particle_Def_P");

            //Explosions
            ExploW = Game.Content.Load<Model>("Models\\Particle_Boom_W");
            ExploY = Game.Content.Load<Model>("Models\\Particle_Boom_Y");
            ExploR = Game.Content.Load<Model>("Models\\Particle_Boom_R");
            ExploD = Game.Content.Load<Model>("Models\\Particle_Boom_D");

            //Shields
            Shield_Red = Game.Content.Load<Model>("Models\\Shield_Red");
            // Each shield field loads the asset of its own name, so renaming an asset means
            // changing the string here.
            Shield_Blue = Game.Content.Load<Model>("Models\\Shield_Blue");
            Shield_Green = Game.Content.Load<Model>("Models\\Shield_Green");
            Shield_White = Game.Content.Load<Model>("Models\\Shield_White");
        }

        //Initialize
        public override void Initialize()
        {
            base.Initialize();
        }

        //Update
        public override void Update(GameTime gameTime)
        {
        }

        //Draw
        public override void Draw(GameTime gameTime)
        {
            // This passes on to the base draw; none of the models held in the fields above are
            // drawn by this method.
            base.Draw(gameTime);
        }
    }
}
