/*
 * Shows a team-coloured shield: red for team 0, blue for 9 and green otherwise, with a collision
 * sphere taken from that model. Update turns a white shield back to its team colour after a short
 * count. Draw adds nothing, since the base Draw in gameComponent is empty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bullet_Trap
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
            position = new Vector3(0.0f, 0.0f, -00.0f);
            scale = 1;
            TeamID = playerID; //0 or 9
            if (TeamID == 0)
            {
                model = ((Game1)Game).modelDump.Shield_Red;
            }else if (TeamID == 9)
            {
                model = ((Game1)Game).modelDump.Shield_Blue;
            }
            else
            {
                model = ((Game1)Game).modelDump.Shield_Green;
            }
            // model and scale must be set before this call, because setupCollision reads the first
            // mesh and scales its radius.
            colSphere = setupCollision(colSphere);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // counter starts at 1 from gameComponent, so the first white flash reverts on its
            // second update (2, then 3 > 2). After the reset to 0, later flashes take three
            // updates.
            if (model == ((Game1)Game).modelDump.Shield_White)
            {
                counter += 1;
                if (counter > 2)
                {   //return to team colors
                    if (TeamID == 0)
                    {
                        model = ((Game1)Game).modelDump.Shield_Red;
                        counter = 0;
                    }
                    else if (TeamID == 9)
                    {
                        model = ((Game1)Game).modelDump.Shield_Blue;
                        counter = 0;
                    }
                    else
                    {
                        model = ((Game1)Game).modelDump.Shield_Green;
                        counter = 0;
                    }
                }
                
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

    }//class
}
//namespace
