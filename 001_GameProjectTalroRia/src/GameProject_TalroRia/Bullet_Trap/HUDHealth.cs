/*
 * Shows one team's health as a meter model plus a column of 20 HealthBlock components, each worth
 * 5 health points. The constructor places the meter and its blocks for PlayerID 0 (red, at x -370)
 * or 9 (blue, at x 370). Update turns blocks on or off from that team's player health. Draw draws
 * the meter and every lit block itself, because HealthBlock's own Update and Draw are empty.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bullet_Trap
{
    public class HUDHealth : gameComponent
    {
        Model HBlockR;
        Model HBlockB;
        Model HBlockW;
        int PlayerID;
        HealthBlock[] Hblocks;

        /// <summary>
        /// delegateIn is the team ID, 0 for red and 9 for blue; with any other value no blocks are
        /// created.
        /// </summary>
        public HUDHealth(Game game, int delegateIn)
            : base(game)
        {
            PlayerID = delegateIn;
            model = Game.Content.Load<Model>(@"Models\HealthMeter");

            HBlockR = Game.Content.Load<Model>(@"Models\HealthBlock_R");
            HBlockB = Game.Content.Load<Model>(@"Models\HealthBlock_B");
            HBlockW = Game.Content.Load<Model>(@"Models\HealthBlock_w");
            alive = true;
            Hblocks = new HealthBlock[20];
           
            int num = 0, num2=0;
            if (PlayerID == 0) //Red Team
            {
                this.position = new Vector3(-370.0f, 81.0f, 170);
                // Blocks step 15 units down Z from the meter, so block 0 sits at Z 170 and block
                // 19 at Z -115. Each block is registered with both Game.Components and
                // Game1.ComponentList and given the team's block model.
                for (num = 0; num < 20; num++)
                {
                    Game.Components.Add(Hblocks[num] = new HealthBlock((Game1)Game));
                    ((Game1)Game).ComponentList.Add(Hblocks[num]);
                    Hblocks[num].position = this.position;
                    Hblocks[num].position.Z = position.Z - (15 * num);
                    Hblocks[num].model = HBlockR;
                }
            }
            else if (PlayerID == 9) //blue team
            {
                this.position = new Vector3(370.0f, 81.0f, 170);
                for (num2 = 0; num2 < 20; num2++)
                {
                    Game.Components.Add(Hblocks[num2] = new HealthBlock((Game1)Game));
                    ((Game1)Game).ComponentList.Add(Hblocks[num2]);
                    Hblocks[num2].position = this.position;
                    Hblocks[num2].position.Z = position.Z - (15 * num2);
                    Hblocks[num2].model = HBlockB;
                }
            }
            scale = 1;
            alive = true;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (alive == true)
            {
                if (PlayerID == 0)
                {   //red team
                    for (int num = 0; num < 20; num++)
                    {
                        // The lit block count is health / 5, rounded to nearest by adding 0.5
                        // before the int cast. Health 47 gives 9.9, so blocks 0 to 8 stay lit; 100
                        // lights all 20 and 0 lights none.
                        if ((int)((((Game1)Game).player1b.health / 5f) + .5f) <= num)
                        {
                            Hblocks[num].alive = false;
                        }
                        else
                        {
                            Hblocks[num].alive = true;
                        }
                    }//end for
                }//end red
                else if (PlayerID == 9)
                {   //blue team
                    for (int num = 0; num < 20; num++)
                    {
                        // Applies the same rule to the blue team, reading player2b instead of
                        // player1b.
                        if ((int)((((Game1)Game).player2b.health / 5f)+.5f) <= num)
                        {
                            Hblocks[num].alive = false;
                        }
                        else
                        {
                            Hblocks[num].alive = true;
                        }
                    }//end for
                }//end blue
            }//end if alive
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (alive == true)                                                       //and currently alive
            {
                ((Game1)Game).DrawGameComponentFE(this);
            }
            // Blocks are drawn here even while the meter itself is hidden, because HealthBlock
            // draws nothing on its own; blocks without a model are skipped.
            foreach (HealthBlock blocks in Hblocks)
            {
                if (blocks.alive == true)   //and blocks are set active
                {   //not null or not destroyed
                    if (blocks.model != null)
                    {
                        ((Game1)Game).DrawGameComponentFE(blocks);
                    }
                }
            }
            base.Draw(gameTime);
        }

    }//hudhealth class
}//namespace
