/*
 * Holds the arena background: a backdrop component 40 units below the origin and a backdrop
 * particle effect stored on game1. Update advances the particles each frame, and Draw draws the
 * backdrop, then only the particles that are alive.
 */
using Microsoft.Xna.Framework;
namespace Bullet_Trap
{
    public class Room : gameComponent
    {
        public gameComponent backDrop;

        public Room(Game game)
            : base(game)
        {

            position = new Vector3(0, -40, 0);
            scale = 1f;
            backDrop = new gameComponent(game);
            backDrop.position = position;

            //backdrop particles, spread over the whole arena
            game1.BackdropPFX = new Pickup_PFX(game1, 0.5f, null, 0.05f, 50, 300, true);
            // The effect is placed at game1.BGFXpos and switched on at once.
            game1.BackdropPFX.position = game1.BGFXpos;
            game1.BackdropPFX.alive = true;
         }

        public override void Update(GameTime gameTime)
        {
            game1.BackdropPFX.particleUpdate();
        }
        public override void Draw(GameTime gameTime)
        {
            game1.DrawGameComponent(backDrop);
            for (int pc = 0; pc < game1.BackdropPFX.NumParticles; pc++)
            {
                if (game1.BackdropPFX.particle[pc].alive)
                {
                    game1.DrawPickup_PFXNB(ref game1.BackdropPFX.particle[pc], game1.BackdropPFX);
                }
            }
        }
    }
}
