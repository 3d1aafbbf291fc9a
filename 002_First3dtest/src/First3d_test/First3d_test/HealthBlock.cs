/*
 * A passive health-meter segment that loads the red block model and starts alive. Its Update and
 * Draw do nothing, so the owning HUDHealth sets its model, position and alive flag and draws it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace First3d_test
{
    public class HealthBlock : gameComponent 
    {
        public HealthBlock(Game game)
            : base(game)
        {
            model = game.Content.Load<Model>("Models\\HealthBlock_R");
            alive = true;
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
            
        }
    }
}
