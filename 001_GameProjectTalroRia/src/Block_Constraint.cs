/*
 * A block object that loads its model from content and keeps a collision box. While alive it moves
 * by its velocity on each update and is drawn; once dead it neither moves nor draws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bullet_Trap
{
    public class Block_Constraint : gameComponent
    {
        public int health = 100;
        public int delegateNum = 3999;

        public BoundingBox ColBox = new BoundingBox(Vector3.Zero, Vector3.Zero);
        public Block_Constraint(Game game, int delegateIn)
            : base(game)
        {
            delegateNum = delegateIn;
            position = Vector3.Zero;
            scale = 1;
            // Overrides the field's starting value of 100, so every block built here starts with
            // 50 health.
            health = 50;
            alive = true;

            model = ((Game1)Game).Content.Load<Model>(@"Models\Block_def");

            // The box is set once, here, from the zero position. It spans -28 to 28 on X and Z and
            // -20 to 20 on Y, and Update does not move it.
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
        public override void Update(GameTime gameTime)
        {
            if (alive)
            {
                // Velocity is added once per update, so a block's speed is measured in units per
                // update.
                position += velocity;
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            //only draw if alive
            if (alive)
            {
                base.Draw(gameTime);
            }
        }
    }
}
