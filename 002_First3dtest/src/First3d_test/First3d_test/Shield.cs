/*
 * A team shield that picks its model from the shared modelDump by team ID (red for 0, blue for 9,
 * green for anything else) and builds its collision sphere once at construction. Other code can
 * switch the model to Shield_White. While the model is white, Update counts frames, and once
 * counter passes 2 it restores the team colour and zeroes the counter. With counter starting at 0,
 * the white model shows for three updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace First3d_test
{
    public class Shield : gameComponent
    {
        public Plane ShieldWallb;
        public BoundingSphere ShieldSphereb;
        public int TeamID;
        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 0);



        public Shield(Game game, int playerID)
            : base(game)
        {

            position = new Vector3(0, 0, -0);
            scale = 1f;
            TeamID = playerID;
            if (TeamID == 0)
            {
                model = ((Game1)Game).modelDump.Shield_Red;
            }
            else if (TeamID == 9)
            {
                model = ((Game1)Game).modelDump.Shield_Blue;
            }
            else
            {
                model = ((Game1)Game).modelDump.Shield_Green;
            }
            // The sphere is built only here, so later model swaps do not change it.
            colSphere = setupCollision(colSphere);

         }
        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Reference comparison against the shared white model; any other model leaves counter
            // untouched.
            if (model == ((Game1)Game).modelDump.Shield_White)
            {
                this.counter++;
                if (counter > 2)
                {
                    switch (TeamID)
                    {
                        case 0:
                            {
                                model = ((Game1)Game).modelDump.Shield_Red;
                                counter = 0;
                            }
                            break;
                        case 9:
                            {
                                model = ((Game1)Game).modelDump.Shield_Blue;
                                counter = 0;
                            }
                            break;
                           default:
                            {
                                model = ((Game1)Game).modelDump.Shield_Green;
                                counter = 0;
                            }
                            break;
                    }
                }
            }
        }
        public override void Draw(GameTime gameTime)
        {
                base.Draw(gameTime);
        }
    }
}
