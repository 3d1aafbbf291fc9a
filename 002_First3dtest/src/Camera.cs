using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace First3d_test
{
    public class Camera : Microsoft.Xna.Framework.GameComponent
    {
        public Matrix view { get; protected set; }
        public Matrix projection { get; protected set; }

        public BoundingFrustum camviewFrustum { get; protected set; }
        
        /// <summary>
        /// Camera setup, this works by first creating a view matrix from the pos vector, target vector and up (the orientation). 
        /// The projection matrix is then specified, this creates a perspective field of view. 
        /// The params are field-of-view, aspect ratio, and two modifiers which specify the limits outside of which the meshes/data will not be displayed.
        /// </summary>
        /// <param name="game">
        /// Takes in the game information to set up the camera
        /// </param>
        /// <param name="pos">
        /// The position of the camera in 3d space
        /// </param>
        /// <param name="target">
        /// The target vector is used to point the camera towards something
        /// </param>
        /// <param name="up">
        /// The up vector specifies the orientation of the camera
        /// </param>

        public Camera(Game game, Vector3 pos, Vector3 target, Vector3 up) : base(game)
        {
            view = Matrix.CreateLookAt(pos, target, up);
            projection = Matrix.CreatePerspectiveFieldOfView( (float)(MathHelper.ToRadians(5)),
                                                              (float)base.Game.Window.ClientBounds.Width /
                                                             (float)base.Game.Window.ClientBounds.Height, 4000, 8000);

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
