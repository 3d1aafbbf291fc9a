/*
 * Moving obstacle blocks: the constructor maps a numeric type to a block kind, builds a fixed-size
 * collision box and, for moving kinds, picks a random axis-aligned unit velocity. Each Update
 * moves the block, rebuilds its box and wraps it across the arena edges. It then tests the block
 * against both players, the arena walls and the other blocks in Game1.Bdef, snapping back to the
 * position saved at the end of the previous update when they touch. H blocks bounce between the
 * left and right walls and V blocks between top and bottom, while R blocks pick a new random
 * direction on every hit; normal blocks never move.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace First3d_test
{
#region Basic_Block(All)
    public class Block_Basic : gameComponent
    {
        /// <summary>
        /// H moves along X, V along Z and R in any of the four directions; normal stays still
        /// because Update has no case for it.
        /// </summary>
        public enum BlockType { normal, H, V, R };

        public BlockType blockType;

        public BoundingBox ColBox = new BoundingBox(Vector3.Zero,Vector3.Zero);
        /// <summary>
        /// Position at the end of the last Update; the collision handlers snap back to it so an
        /// overlapping block leaves the overlap.
        /// </summary>
        public Vector3 Oldposition;

        public int health = 100;
 
        /// <summary>
        /// WasCol1 and WasCol2 stay set while the block overlaps player 1 or player 2, so one
        /// contact reverses the block only once.
        /// </summary>
        bool WasCol1 = false;
        bool WasCol2 = false;
        public int direction;


        /// <summary>
        /// Identifies this block in Game1.Bdef; Update skips any entry with the same value so a
        /// block does not collide with itself, and blocks that share a value never test each other.
        /// </summary>
        public int delegateNum = 1999;
        public Block_Basic(Game game, int Btype, int delegateIn)
            : base(game)
        {
            // Btype 2, 3 and 4 select H, V and R; any other value, including 0 or 1, gives a
            // normal block.
            switch (Btype)
            {
                case 2:
                    blockType = BlockType.H;
                    break;
                case 3:
                    blockType = BlockType.V;
                    break;
                case 4:
                    blockType = BlockType.R;
                    break;
                default:
                    blockType = BlockType.normal;
                    break;
            }
            delegateNum = delegateIn;
            float TS = 39.8f;
            float Half = TS / 2;
            position = Vector3.Zero;
            scale = 1;
            // Overrides the field initializer, so every block starts with 50 health.
            health = 50;
            alive = true;
            model = Game.Content.Load<Model>(@"Models\Block_def");
            Oldposition = new Vector3(0,0,0);
            // The box spans 39.4 units in X and Z and 40 in Y around the position; updateColBox
            // repeats these extents after each move.
            ColBox.Min.X = position.X - 19.7f;
            ColBox.Min.Y = position.Y -20;
            ColBox.Min.Z = position.Z - 19.7f;
            ColBox.Max.X = position.X + 19.7f;
            ColBox.Max.Y = position.Y + 20;
            ColBox.Max.Z = position.Z + 19.7f;
            switch (blockType)
            {
                case BlockType.H:
                    // Random.Next(1, 3) returns 1 or 2, so direction is 1 (right) or 2 (left);
                    // adding 0.5 and truncating leaves the integer unchanged.
                    direction = (int)(((Game1)Game).r.Next(1, 3) + 0.5);
                    if (direction == 1)
                    {
                        // Normalize reduces the vector to length 1, so the 5 has no effect and the
                        // block moves one unit per update.
                        velocity = Vector3.Normalize(Vector3.Right * 5);
                    }
                    else if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Left * 5);
                    }
                    break;
                case BlockType.V:
                    direction = (int)(((Game1)Game).r.Next(1, 3) + 0.5);
                    if (direction == 1)
                    {
                        velocity = Vector3.Normalize(Vector3.Forward * 5);
                    }
                    else if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Backward * 5);
                    }
                    break;
                case BlockType.R:
                    // Next(1, 5) returns 1 to 4, one value per axis direction.
                    direction = (int)(((Game1)Game).r.Next(1, 5) + 0.5);
                    if (direction == 1)
                    {
                        velocity = Vector3.Normalize(Vector3.Forward * 5);
                    }
                    else if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Backward * 5);
                    }
                    else if(direction == 3)
                    {
                        velocity = Vector3.Normalize(Vector3.Left * 5);
                    }
                    else if (direction == 4)
                    {
                        velocity = Vector3.Normalize(Vector3.Right * 5);
                    }
                    break;
            }
        }

        

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Dead blocks skip movement and collisions but still copy position into Oldposition
            // below.
            if (alive != false)
            {

                    switch (blockType)
                    {
                        case BlockType.H:
                            // The move comes first so the collision checks see the new box and can
                            // fall back to Oldposition.
                            position += velocity;
                            updateColBox();
                            WrapTest();
                            // Both players are tested only while the block touches neither of
                            // them. While it touches one, only that one is tested, and once both
                            // flags are set neither is tested this frame, so both stay set.
                            if (!WasCol1 && !WasCol2)
                            {
                                Playercollide(((Game1)Game).player1b, ref WasCol1);
                                Playercollide(((Game1)Game).player2b, ref WasCol2);
                            }
                            else if (WasCol1 && !WasCol2)
                            {
                                Playercollide(((Game1)Game).player1b, ref WasCol1);
                            }
                            else if (!WasCol1 && WasCol2)
                            {
                                Playercollide(((Game1)Game).player2b, ref WasCol2);
                            }
                            wallcollideS(((Game1)Game).LeftWall);
                            wallcollideS(((Game1)Game).RightWall);
                            foreach (Block_Basic item in ((Game1)Game).Bdef)
                            {
                                if (item.delegateNum != delegateNum)
                                    wallcollideS(item);
                            }
                            
                            break;
                        case BlockType.V:
                            // V and R blocks move velocity * 2, two units per update, against one
                            // unit for H.
                            position += velocity * 2;
                            updateColBox();
                            WrapTest();
                            if (!WasCol1 && !WasCol2)
                            {
                                Playercollide(((Game1)Game).player1b, ref WasCol1);
                                Playercollide(((Game1)Game).player2b, ref WasCol2);
                            }
                            else if (WasCol1 && !WasCol2)
                            {
                                Playercollide(((Game1)Game).player1b, ref WasCol1);
                            }
                            else if (!WasCol1 && WasCol2)
                            {
                                Playercollide(((Game1)Game).player2b, ref WasCol2);
                            }
                            wallcollideS(((Game1)Game).TopWall);
                            wallcollideS(((Game1)Game).BottomWall);
                            foreach (Block_Basic item in ((Game1)Game).Bdef)
                            {
                                if(item.delegateNum != delegateNum)
                                wallcollideS(item);
                            }
                            break;
                        case BlockType.R:
                            position += velocity * 2;
                            updateColBox();
                            WrapTest();
                            if (!WasCol1 && !WasCol2)
                            {
                                Playercollide(((Game1)Game).player1b, ref WasCol1);
                                Playercollide(((Game1)Game).player2b, ref WasCol2);
                            }
                            else if (WasCol1 && !WasCol2)
                            {
                                Playercollide(((Game1)Game).player1b, ref WasCol1);
                            }
                            else if (!WasCol1 && WasCol2)
                            {
                                Playercollide(((Game1)Game).player2b, ref WasCol2);
                            }
                            // R blocks test all four walls; hitting any of them or another block
                            // picks a new random direction instead of reversing.
                            wallcollideR(((Game1)Game).TopWall);
                            wallcollideR(((Game1)Game).BottomWall);
                            wallcollideR(((Game1)Game).LeftWall);
                            wallcollideR(((Game1)Game).RightWall);
                            foreach (Block_Basic item in ((Game1)Game).Bdef)
                            {
                                if(item.delegateNum != delegateNum)
                                    wallcollideR(item);
                            }
                            break;
                    }
            }
            // Saved after all collision handling, so the next update's snap-back returns to where
            // this frame ended.
            Oldposition = position;
            base.Update(gameTime);
        }

        /// <summary>
        /// Recentres the box on position with the same half extents as the constructor: 19.7 in X
        /// and Z and 20 in Y.
        /// </summary>
        private void updateColBox()
        {
            ColBox.Min.X = position.X - 19.7f;
            ColBox.Min.Y = position.Y - 20;
            ColBox.Min.Z = position.Z - 19.7f;
            ColBox.Max.X = position.X + 19.7f;
            ColBox.Max.Y = position.Y + 20;
            ColBox.Max.Z = position.Z + 19.7f;
        }


        /// <summary>
        /// On the first frame of overlap with the player's sphere, the block returns to
        /// Oldposition, reverses and takes one step away. PCol then stays true until the overlap
        /// ends, so the block does not reverse again every frame while still touching. A null
        /// player is ignored.
        /// </summary>
        public void Playercollide(Player player, ref bool PCol)
        {
            if (player != null)
            {
                if (ColBox.Intersects(player.colSphere))
                {
                    if (PCol == false)
                    {
                        position = Oldposition;
                        updateColBox();
                        velocity = -velocity;
                        position += velocity;
                        PCol = true;
                    }
                }
                else
                {
                    if (PCol == true)
                    {
                        PCol = false;
                    }
                }
            }
        }

        /// <summary>
        /// Snaps back to Oldposition and reverses velocity; ColBox is not rebuilt here, so it stays
        /// at the overlapping spot until the next updateColBox.
        /// </summary>
        public void wallcollideS(Block_Basic block)
        {
            if (block != null)
            {
                if (ColBox.Intersects(block.ColBox))
                {
                    position = Oldposition;
                    
                    velocity = - velocity;
                }
            }
        }

        /// <summary>
        /// Snaps back and chooses a fresh random direction, which may be the same one that caused
        /// the hit; Normalize again gives velocity a length of 1.
        /// </summary>
        public void wallcollideR(Block_Basic block)
        {
            if (block != null)
            {
                if (ColBox.Intersects(block.ColBox))
                {
                    position = Oldposition;
                    direction = (int)(((Game1)Game).r.Next(1, 5) + 0.5);
                    if (direction == 1)
                    {
                        velocity = Vector3.Normalize(Vector3.Forward * 2);
                    }
                    else if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Left * 2);
                    }
                    else if (direction == 3)
                    {
                        velocity = Vector3.Normalize(Vector3.Right * 2);
                    }
                    else if (direction == 4)
                    {
                        velocity = Vector3.Normalize(Vector3.Backward * 2);
                    } 
                }
            }
        }
        /// <summary>
        /// Wraps X at ±380 and Z at ±239; for example, a position.X of -381 becomes 380 and flag
        /// becomes 1. flag holds the last edge wrapped, and a wrap across that same edge is refused
        /// until a different edge has been crossed.
        /// </summary>
        private void WrapTest()
        {
            if (flag != 1)
            {
                if (position.X < -400 + 20)
                {
                    position.X = 400 - 20;
                    flag = 1;
                }
            }
            if (flag != 2)
            {
                if(position.X > 400 - 20)
                {
                    position.X = -400 + 20;
                    flag = 2;
                }
            }

            if (flag != 3)
            {
                if (position.Z > 240 - 1)
                {
                    position.Z = -240 + 1;
                    flag = 3;
                }
            }

            if (flag != 4)
            {
                if (position.Z < -240 + 1)
                {
                    position.Z = 240 - 1;
                    flag = 4;
                }
            }
        }

        /// <summary>
        /// Drawing goes through Game1.DrawGameComponent and happens only while the block is alive.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (alive != false)
            {
                ((Game1)Game).DrawGameComponent(this);
                base.Draw(gameTime);
            }
        }
    }

    #endregion


}
