/*
 * Shows one player's health as a meter model followed by a row of 20 HealthBlock components,
 * hiding blocks from the far end as that player's health drops. PlayerID 0 reads player1b and
 * places red blocks on the left, and PlayerID 9 reads player2b and places blue blocks on the
 * right. The blocks do not draw themselves, so this component draws the meter and every visible
 * block itself. Update only ever hides blocks; nothing here turns a block back on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace First3d_test
{
    public class HUDHealth : gameComponent 
    {
        #region Variables
        Model HBlockR, HBlockB, HBlockW;
        int PlayerID;
        HealthBlock[] Hblocks;
        #endregion
        #region Constructor
        public HUDHealth(Game game, int delegateIn)
            : base(game)
        {
            PlayerID = delegateIn;
            model = game.Content.Load<Model>("Models\\HealthMeter");
            HBlockR = game.Content.Load<Model>("Models\\HealthBlock_R");
            HBlockB = game.Content.Load<Model>("Models\\HealthBlock_B");
            HBlockW = game.Content.Load<Model>("Models\\HealthBlock_w");
            this.alive = true;
            Hblocks = new HealthBlock[20];
            if (PlayerID == 0)
            {
                position = new Vector3(-370, 81, 170);
                for (int i = 0; i < 20; i++)
                {
                    // Each block is registered both with the framework's component list and with
                    // the game's own ComponentList.
                    Game.Components.Add(
                    Hblocks[i] = new HealthBlock((Game1)Game));
                    ((Game1)Game).ComponentList.Add(Hblocks[i]);
                    Hblocks[i].position = position;
                    // Blocks step 15 units along Z, so block 0 sits at 170 and block 19 at -115.
                    Hblocks[i].position.Z = position.Z - 15 * i;
                    Hblocks[i].model = HBlockR;
                }
            }
            else if (PlayerID == 9)
            {
                position = new Vector3(370, 81, 170);
                for (int i = 0; i < 20; i++)
                {
                    Game.Components.Add(
                    Hblocks[i] = new HealthBlock((Game1)Game));
                    ((Game1)Game).ComponentList.Add(Hblocks[i]);
                    Hblocks[i].model = HBlockB;
                    Hblocks[i].position = position;
                    Hblocks[i].position.Z = position.Z - 15 * i;
                }

            }
            scale = 1f;
            this.alive = true;
        }
        #endregion
        #region functions
        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (alive)
            {
                if (PlayerID == 0)
                {
                    for (int i = 0; i < 20; i++)
                    {
                        // Dividing health by 5 and adding .5 before truncating gives the number of
                        // blocks to keep. With a health of 47, this gives 9, so blocks 9 to 19 are
                        // hidden; with 100, it gives 20 and none are hidden.
                        if ((int)(((Game1)Game).player1b.health / 5 + .5f) <= i)
                            Hblocks[i].alive = false;
                    }
                }

                else if (PlayerID == 9)
                {
                    for (int i = 0; i < 20; i++)
                    {
                        if ((int)(((Game1)Game).player2b.health / 5 + .5f) <= i)
                            Hblocks[i].alive = false;
                    }
                }


            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // The meter and the blocks are drawn through DrawGameComponent, and blocks that are
            // hidden or have no model are skipped.
            if (this.alive)
                ((Game1)Game).DrawGameComponent(this);
            foreach (HealthBlock b in Hblocks)
            {
                if (b.alive && b.model != null)
                    ((Game1)Game).DrawGameComponent(b);
            }



            base.Draw(gameTime);
        }
        #endregion
    }
}
