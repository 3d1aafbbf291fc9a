/*
 * Builds a fixed camera once, at construction: a look-at view matrix, a perspective projection,
 * and a frustum made from their product. Initialize and Update only call the base component, so
 * nothing here moves the camera afterwards.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Bullet_Trap
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class Camera : GameComponent
    {
        public Matrix view { get; protected set; }

        public Matrix projection { get; protected set; }

        public BoundingFrustum camviewFrustum { get; protected set; }

        public Camera(Game game, Vector3 pos, Vector3 target, Vector3 up)
            : base(game)
        {
            view = Matrix.CreateLookAt(pos, target, up);
            // A 5 degree field of view with near and far planes at 4000 and 8000 gives a narrow,
            // distant viewing slab. The aspect ratio is read from the window size at construction.
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(5),
                 (float)Game.Window.ClientBounds.Width /
                 (float)Game.Window.ClientBounds.Height,
                 4000f, 8000f);
            camviewFrustum = new BoundingFrustum(view * projection);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
