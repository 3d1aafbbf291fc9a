/*
 * Loads every turret model for the red player, the blue player and the enemies when the turret is
 * built, then picks the starting model by playerID. 0 takes the red standard turret, 9 the blue
 * one, and any other id the enemy gun at scale 0.8 instead of 0.75. The other fields keep the
 * remaining models loaded for assignment to model elsewhere.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Bullet_Trap
{
    public class Turret : gameComponent 
    {
        //game requirements
        //red
        public Model standard;
        public Model triParrallel;
        public Model triShot;
        public Model fatCannon;
        public Model explosive;
        public Model wallCannon;
        //blue
        public Model standardB;
        public Model triParrallelB;
        public Model triShotB;
        public Model fatCannonB;
        public Model explosiveB;
        public Model wallCannonB;
        //EnemyTurrets
        public Model standardET;
        public Model DangerET;
        public Model MasterET;
        public Model RocketET;
        public Model RocMasET;
        public Model BossET;

        public Turret(Game game, int playerID)
            : base(game)
        {
            
            position = new Vector3(0, 20, -0);
            scale = 0.75f;
            standard = game.Content.Load<Model>("Models\\Turret_Red");
            triParrallel = game.Content.Load<Model>("Models\\TriPar_Red");
            triShot = game.Content.Load<Model>("Models\\TriShot_Red");
            fatCannon = game.Content.Load<Model>("Models\\FatCan_Red");
            explosive = game.Content.Load<Model>("Models\\Explo_Red");
            wallCannon = game.Content.Load<Model>("Models\\Wall_Red");

            standardB = game.Content.Load<Model>("Models\\Turret_Blue");
            triParrallelB = game.Content.Load<Model>("Models\\TriPar_Blue");
            triShotB = game.Content.Load<Model>("Models\\TriShot_Blue");
            fatCannonB = game.Content.Load<Model>("Models\\FatCan_Blue");
            explosiveB = game.Content.Load<Model>("Models\\Explo_Blue");
            wallCannonB = game.Content.Load<Model>("Models\\Wall_Blue");
                                                
            standardET = game.Content.Load<Model>("Models\\E_Tur_Gun");
            DangerET = game.Content.Load<Model>("Models\\E_Dan_Gun");
            MasterET = game.Content.Load<Model>("Models\\E_Mas_Gun");
            // Several enemy fields share assets: RocketET reuses the standard enemy gun, and
            // RocMasET and BossET reuse the master gun. XNA's ContentManager returns the already
            // loaded model for a repeated asset name.
            RocketET = game.Content.Load<Model>("Models\\E_Tur_Gun");
            RocMasET = game.Content.Load<Model>("Models\\E_Mas_Gun");
            BossET = game.Content.Load<Model>("Models\\E_Mas_Gun");

            if (playerID == 0)
                model = standard;
            else if(playerID == 9)
                model = standardB;
            else 
            {
                // This is the same asset as standardET, so the content manager hands back the
                // model it already loaded.
                model = game.Content.Load<Model>("Models\\E_Tur_Gun");
                scale = .8f;
            }
        }
    }
}
