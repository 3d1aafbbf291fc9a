/*
 * Holds the model, position and alive flag of one health-meter segment. Its Update and Draw do
 * nothing, so HUDHealth places and draws each block.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bullet_Trap
{
    public class HealthBlock : gameComponent
    {
       public HealthBlock(Game game) : base(game)
        {
            // Red is only a default; HUDHealth replaces it with its team's model.
            model = Game.Content.Load<Model>(@"Models\HealthBlock_R");
            alive = true;
        }//close constructor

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
