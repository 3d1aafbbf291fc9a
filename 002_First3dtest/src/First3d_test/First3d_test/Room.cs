/*
 * A fixed background that places the Background model 40 units below the origin at scale 1, never
 * changes it in Update, and leaves drawing to the gameComponent base Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace First3d_test
{
    public class Room : gameComponent
    {
        public Room(Game game)
            : base(game)
        {

            position = new Vector3(0, -40, 0);
            scale = 1f;
            model = game.Content.Load<Model>("Models\\Background");
            
         }
        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
        }
        public override void Draw(GameTime gameTime)
        {
                base.Draw(gameTime);
        }
    }

    
}
