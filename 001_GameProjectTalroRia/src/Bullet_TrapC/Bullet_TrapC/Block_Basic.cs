/*
 * Moving and timed obstacle blocks for the arena. The constructor maps a numeric type to a
 * BlockType, loads a model, builds a collision box around the origin and, for moving kinds, picks
 * a random unit direction. Each Update moves H, V and R blocks one step, wraps them around the
 * arena edges, and bounces them off the two players, the walls and the other blocks in game1.Bdef.
 * For T blocks it instead toggles alive on a 300-update timer. Oldposition is saved at the end of
 * every Update, and every collision handler rolls back to it.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Bullet_Trap
{
    /// <summary>
    /// Walls are Block_Basic instances too, which is how wallcollideS and wallcollideR can test
    /// against them.
    /// </summary>
    public class Block_Basic : gameComponent
    {
        /// <summary>
        /// H moves along X, V along Z, and R along either axis, picking a new direction on each
        /// hit. T stays still and blinks in and out. normal has no movement branch in Update.
        /// </summary>
        public enum BlockType { normal, H, V, R, T };
        public BlockType blockType;
        /// <summary>
        /// Position at the end of the previous Update; collision handlers reset position to it
        /// before stepping back.
        /// </summary>
        public Vector3 Oldposition;

        /// <summary>
        /// delegateNum identifies the block when looping over game1.Bdef, so a block skips itself;
        /// two blocks sharing a number would also skip each other.
        /// </summary>
        public int health = 100, delegateNum = 1999;
        /// <summary>
        /// Point that the collision box collapses to while a T block is hidden; it lies far outside
        /// the wrap range of ±380 on X and ±239 on Z, so wrapped blocks never reach it.
        /// </summary>
        Vector3 ColBoxREmove = new Vector3(3000, 3000, 3000);
        public BoundingBox ColBox = new BoundingBox(Vector3.Zero, Vector3.Zero);
        /// <summary>
        /// Per-player contact flags: set when a bounce off that player happens and cleared once box
        /// and sphere stop touching, so one contact gives one bounce rather than one per update.
        /// </summary>
        private Boolean WasCol1 = false;
        private Boolean WasCol2 = false;

        public int direction;

        /// <summary>
        /// Btype 2 to 6 choose H, V, R, T, and a T that starts hidden; any other value gives a
        /// normal block. delegateIn becomes delegateNum.
        /// </summary>
        public Block_Basic(Game game, int Btype, int delegateIn)
            : base(game)
        {
            // Higher than the Player (7), shield (6) and turret (1), so with XNA's ascending
            // DrawOrder blocks draw after them.
            DrawOrder = 8;
            switch (Btype)
            {
                case 2:
                    blockType = BlockType.H;
                    alive = true;
                    break;
                case 3:
                    blockType = BlockType.V;
                    alive = true;
                    break;
                case 4:
                    blockType = BlockType.R;
                    alive = true;
                    break;
                case 5:
                    blockType = BlockType.T;
                    alive = true;
                    break;
                case 6:
                    blockType = BlockType.T;
                    alive = false;
                    break;
                default:
                    blockType = BlockType.normal;
                    alive = true;
                    break;
            }
            delegateNum = delegateIn;

            // Initial box is 39.8 wide on X and Z (±19.9) and 40 tall; updateColBox later rebuilds
            // it at ±19 on X and Z.
            float total = 39.8f;
            float half = total / 2.0f;

            position = Vector3.Zero;
            scale = 1f;
            health = 50;
            switch (Btype)
            {
                // Both T variants use the Block_V model; every other type uses Block_def.
                case 5:
                    model = game1.Content.Load<Model>(@"Models\Block_V");
                    break;
                case 6:
                    model = game1.Content.Load<Model>(@"Models\Block_V");
                    break;
                default:
                    model = game1.Content.Load<Model>(@"Models\Block_def");
                    break;
            }
            Oldposition = new Vector3(0, 0, 0);

            ColBox.Min.X = position.X - half;
            ColBox.Min.Y = position.Y - 20f;
            ColBox.Min.Z = position.Z - half;
            ColBox.Max.X = position.X + half;
            ColBox.Max.Y = position.Y + 20f;
            ColBox.Max.Z = position.Z + half;

            switch (blockType)
            {
                case BlockType.H:
                    // Only results 1 and 2 set a velocity here; the +0.5f before the int cast
                    // leaves a non-negative whole number unchanged. Normalize makes the speed 1
                    // unit per update whatever the factor 5.
                    direction = (int)(game1.r.Next(1, 3) + 0.5f);
                    if (direction == 1)
                    {
                        velocity = Vector3.Normalize(Vector3.Right * 5f);
                    }
                    else if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Left * 5f);
                    }
                    break;

                case BlockType.V:
                    direction = (int)(game1.r.Next(1, 3) + 0.5f);
                    if (direction == 1)
                    {
                        velocity = Vector3.Normalize(Vector3.Forward * 5f);
                    }
                    else if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Backward * 5f);
                    }
                    break;

                case BlockType.R:
                    // Results 1 to 4 map to forward, backward, left, right; any other result
                    // leaves velocity at its prior value.
                    direction = (int)(game1.r.Next(1, 5) + 0.5f);
                    if (direction == 1)
                    {
                        velocity = Vector3.Normalize(Vector3.Forward * 5f);
                    }
                    else if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Backward * 5f);
                    }
                    else if (direction == 3)
                    {
                        velocity = Vector3.Normalize(Vector3.Left * 5f);
                    }
                    else if (direction == 4)
                    {
                        velocity = Vector3.Normalize(Vector3.Right * 5f);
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
            Boolean ResetAlive = true;

            if (alive)
            {
                switch (blockType)
                {
                    case BlockType.H:
                        // The box is rebuilt before moving, so this update's collision tests use
                        // where the block was before this step.
                        updateColBox();
                        position += velocity;

                        // For H blocks the wrap, player and side-wall checks sit inside the loop
                        // over game1.Bdef, so they run once per block in that list and not at all
                        // when it is empty.
                        foreach (Block_Basic b in game1.Bdef)
                        {
                            WrapTest();
                            // With neither flag set both players are tested; with one set, only
                            // that player is re-tested, which is how its flag clears after contact
                            // ends; with both set, neither is tested.
                            if (!WasCol1 && !WasCol2)
                            {
                                Playercollide(game1.player1b, ref WasCol1);
                                Playercollide(game1.player2b, ref WasCol2);
                            }
                            else if (WasCol1 && !WasCol2)
                            {
                                Playercollide(game1.player1b, ref WasCol1);
                            }
                            else if (!WasCol1 && WasCol2)
                            {
                                Playercollide(game1.player2b, ref WasCol2);
                            }

                            wallcollideS(game1.LeftWall);
                            wallcollideS(game1.RightWall);

                            if (b.delegateNum != delegateNum)
                            {
                                wallcollideS(b);
                            }
                        }

                        break;

                    case BlockType.V:
                        updateColBox();
                        position += velocity;
                        WrapTest();

                        if (!WasCol1 && !WasCol2)
                        {
                            Playercollide(game1.player1b, ref WasCol1);
                            Playercollide(game1.player2b, ref WasCol2);
                        }
                        else if (WasCol1 && !WasCol2)
                        {
                            Playercollide(game1.player1b, ref WasCol1);
                        }
                        else if (!WasCol1 && WasCol2)
                        {
                            Playercollide(game1.player2b, ref WasCol2);
                        }

                        wallcollideS(game1.TopWall);
                        wallcollideS(game1.BottomWall);

                        foreach (Block_Basic b in game1.Bdef)
                        {
                            if (b.delegateNum != delegateNum)
                            {
                                wallcollideS(b);
                            }
                        }

                        break;

                    case BlockType.R:
                        updateColBox();
                        position += velocity;
                        WrapTest();

                        if (!WasCol1 && !WasCol2)
                        {
                            Playercollide(game1.player1b, ref WasCol1);
                            Playercollide(game1.player2b, ref WasCol2);
                        }
                        else if (WasCol1 && !WasCol2)
                        {
                            Playercollide(game1.player1b, ref WasCol1);
                        }
                        else if (!WasCol1 && WasCol2)
                        {
                            Playercollide(game1.player2b, ref WasCol2);
                        }

                        // R blocks take a new random direction on every wall or block hit instead
                        // of simply reversing.
                        wallcollideR(game1.TopWall);
                        wallcollideR(game1.BottomWall);
                        wallcollideR(game1.LeftWall);
                        wallcollideR(game1.RightWall);

                        foreach (Block_Basic b in game1.Bdef)
                        {
                            if (b.delegateNum != delegateNum)
                            {
                                wallcollideR(b);
                            }
                        }

                        break;
                }
            }

            // T blocks run this timer whether or not they are alive: counter climbs to 300, flips
            // alive and restarts at 0, so each later visible or hidden phase lasts 300 updates.
            if (blockType == BlockType.T)
            {
                if (counter < 300)
                {
                    counter++;
                    if (counter == 300)
                    {
                        if (alive == false)
                        {
                            // Reappearing rebuilds the box at the block's position, undoing the
                            // collapse below.
                            alive = true;
                            updateColBox();
                        }
                        else if (alive == ResetAlive)
                        {
                            // Hiding collapses the box to one far point so intersection tests stop
                            // finding it.
                            ColBox.Min = ColBoxREmove;
                            ColBox.Max = ColBoxREmove;
                            alive = false;

                        }
                        counter = 0;
                    }
                }
            }

            // Saved after all movement and bounces, so the next update's rollbacks return here.
            Oldposition = position;
            base.Update(gameTime);
        }

        /// <summary>
        /// Box 38 wide on X and Z and 40 tall, centred on position.
        /// </summary>
        private void updateColBox()
        {
            ColBox.Min.X = position.X - 19f;
            ColBox.Min.Y = position.Y - 20f;
            ColBox.Min.Z = position.Z - 19f;
            ColBox.Max.X = position.X + 19f;
            ColBox.Max.Y = position.Y + 20f;
            ColBox.Max.Z = position.Z + 19f;
        }

        /// <summary>
        /// On first contact with the player's sphere the block returns to Oldposition, reverses and
        /// takes one step. For example, Oldposition X 10 with velocity (1,0,0) ends at X 9 moving
        /// (-1,0,0). PCol is passed by ref so the caller's WasCol field changes; it blocks further
        /// bounces until the two separate. A null player is ignored.
        /// </summary>
        public void Playercollide(Player player, ref Boolean PCol)
        {
            if (player != null)
            {
                if (ColBox.Intersects(player.colSphere))
                {
                    if (PCol == false)
                    {
                        position = Oldposition;
                        // The box is rebuilt before the reversed step, so it stays at Oldposition
                        // until the next update.
                        updateColBox();
                        velocity = -velocity;
                        position += velocity;
                        PCol = true;
                    }
                }
                else if (PCol == true)
                {
                    PCol = false;
                }
            }
        }

        /// <summary>
        /// Bounce used by H and V blocks: back off two steps from Oldposition and reverse. For
        /// example, Oldposition X 10 with velocity (1,0,0) gives X 8 moving (-1,0,0).
        /// </summary>
        public void wallcollideS(Block_Basic block)
        {
            if (block != null)
            {
                if ((this.ColBox.Intersects(block.ColBox)))
                {
                    position = Oldposition;
                    position += (-velocity * 2.0f);

                    updateColBox();
                    velocity = -velocity;
                }
            }
        }

        /// <summary>
        /// Bounce used by R blocks: back off two steps along the old velocity, then draw 1 to 4 for
        /// a new unit direction (1 forward, 2 left, 3 right, 4 backward). The new direction may
        /// point back toward the obstacle.
        /// </summary>
        public void wallcollideR(Block_Basic block)
        {
            if (block != null)
            {
                if ((this.ColBox.Intersects(block.ColBox)))
                {
                    position = Oldposition;
                    position += (-velocity * 2.0f);
                    direction = (int)(game1.r.Next(1, 5) + 0.5f);
                    updateColBox();
                    if (direction == 1)
                    {
                        velocity = Vector3.Normalize(Vector3.Forward * 2f);
                    }
                    else if (direction == 2)
                    {
                        velocity = Vector3.Normalize(Vector3.Left * 2f);
                    }
                    else if (direction == 3)
                    {
                        velocity = Vector3.Normalize(Vector3.Right * 2f);
                    }
                    else if (direction == 4)
                    {
                        velocity = Vector3.Normalize(Vector3.Backward * 2f);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the block to the opposite edge once it passes ±380 on X or ±239 on Z; for example,
        /// X -381 becomes 380. flag is set to 1 on the -X crossing and 3 on the +Z crossing, and
        /// the other two crossings leave it unchanged.
        /// </summary>
        private void WrapTest()
        {
            if (position.X < -380)
            {
                position.X = 380;
                flag = 1;
            }

            if (position.X > 380)
            {
                position.X = -380;
            }

            if (position.Z > 239)
            {
                position.Z = -239;
                flag = 3;
            }

            if (position.Z < -239)
            {
                position.Z = 239;
            }
        }

        /// <summary>
        /// Hidden blocks draw nothing. A visible T block uses DrawGameComponentAdd while counter is
        /// below 20 or above 279, and DrawGameComponentFE otherwise; other kinds always use
        /// DrawGameComponentFE. Alpha blending is switched off around each DrawGameComponentFE call
        /// and turned back on, so later draws find it enabled.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (alive)
            {
                if (blockType == BlockType.T)
                {
                    if (counter < 20 || counter > 279)
                    {
                        game1.DrawGameComponentAdd(this);
                    }
                    else
                    {
                        game1.graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                        game1.DrawGameComponentFE(this);
                        game1.graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                    }

                }
                else
                {
                    game1.graphics.GraphicsDevice.RenderState.AlphaBlendEnable = false;
                    game1.DrawGameComponentFE(this);
                    game1.graphics.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                }


                base.Draw(gameTime);
            }
        }
    }
}
