/*
 * Timed pickup that alternates between visible and hidden every LifeSpan updates and reappears
 * each time at a random grid cell. Its model is picked from Game1.modelDump by the pickup id given
 * to the constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace First3d_test
{
    public class Pickup : gameComponent
    {
        public Model HealthPU;

        private int LifeSpan = 3 * 60;

        private float TS = 39.6f;

        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 0);
        public int PickupID;
        public Pickup(Game game, int PUID)
            : base(game)
        {
            PickupID = PUID;
            float half = TS / 2;
            position = new Vector3(0, 20, -0);
            scale = 0.5f;
            // Ids 0 and 1 share the standard model; ids not listed here leave model unassigned.
            switch (PickupID)
            {
                case 0:
                    model = ((Game1)Game).modelDump.PUstandard;
                    break;
                case 1:
                    model = ((Game1)Game).modelDump.PUstandard;
                    break;
                case 2:
                    model = ((Game1)Game).modelDump.PUtriParrallel;
                    break;
                case 3:
                    model = ((Game1)Game).modelDump.PUtriShot;
                    break;
                case 4:
                    model = ((Game1)Game).modelDump.PUfatCannon;
                    break;
                case 5:
                    model = ((Game1)Game).modelDump.PUexplosive;
                    break;
                case 6:
                    model = ((Game1)Game).modelDump.PUwallCannon;
                    break;
                case 9:
                    model = ((Game1)Game).modelDump.PUHealth;
                    break;
            }
            colSphere = setupCollision(colSphere);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            bool x = true;
            // One phase lasts LifeSpan + 1 updates: counter climbs from 1 only in the else branch,
            // and the state flips once counter passes 180.
            if (counter > LifeSpan)
            {

                if (alive == false)
                {
                    // Next(2, 18) gives 2 to 17, so with TS at 39.6, X runs from 79.2 - 336.6 =
                    // -257.4 up to 336.6. Next(2, 12) gives Z from -99 to 257.4, each step a whole
                    // cell.
                    position.X = ((Game1)Game).r.Next(2, 18) * TS - (8 * TS + TS / 2);
                    position.Z = ((Game1)Game).r.Next(2, 12) * TS - (4 * TS + TS / 2);
                    // The sphere moves only when the pickup appears, so it stays at the last spot
                    // while the pickup is hidden.
                    colSphere.Center = position;
                    alive = true;
                    counter = 1;
                }
                else if (alive == x)
                {
                    alive = false;

                    counter = 1;
                }
            }
            else
            {
                counter++;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (alive == true)
            {
                ((Game1)Game).DrawGameComponent(this);
            }
            base.Draw(gameTime);
        }
    }
}
