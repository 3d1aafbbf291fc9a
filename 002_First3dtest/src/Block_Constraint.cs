/*
 * A block with a collision box: the constructor stores the delegate number, loads the Block_def
 * model and builds the box once around the zero position. While alive, Update adds velocity to
 * position each call and Draw hands off to the base draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace First3d_test
{
    public class Block_Constraint : gameComponent
    {
        public int health = 100;
        public int delegateNum = 3999;

        public BoundingBox ColBox = new BoundingBox(Vector3.Zero, Vector3.Zero);

        public Block_Constraint(Microsoft.Xna.Framework.Game game, int delegateIn)
            : base(game)
        {
            delegateNum = delegateIn;

            position = Vector3.Zero;
            scale = 1f;
            // This overrides the field initializer, so every block starts with 50 health rather
            // than 100.
            health = 50;
            alive = true;

            //Define our game objects
            model = Game.Content.Load<Model>("Models\\Block_def");
            // The box reaches 28 from position on X and Z and 20 on Y, so with position at zero it
            // runs from (-28,-20,-28) to (28,20,28). Update moves position but never rebuilds
            // ColBox.
            ColBox.Min.X = position.X - 28;
            ColBox.Min.Y = position.Y - 20;
            ColBox.Min.Z = position.Z - 28;

            ColBox.Max.X = position.X + 28;
            ColBox.Max.Y = position.Y + 20;
            ColBox.Max.Z = position.Z + 28;
        }
        public override void Initialize()
        {
            base.Initialize();
        }

        //Update
        public override void Update(GameTime gameTime)
        {
            //This is a seperate case then as most pickups don't move.
            if (alive)
            {
                position += velocity;
            }
            base.Update(gameTime);
        }

        //Draw
        public override void Draw(GameTime gameTime)
        {
            if (alive)
            {
                base.Draw(gameTime);
            }

        }
    }
}
