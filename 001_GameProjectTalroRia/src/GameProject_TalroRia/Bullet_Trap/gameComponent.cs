/*
 * Serves as the base class for the game's drawable pieces, holding public model, position,
 * velocity, rotation, scale, alive and counter fields that subclasses and other code set directly.
 * Its Initialize, Update and Draw overrides are empty.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Bullet_Trap
{
    public class gameComponent : Microsoft.Xna.Framework.DrawableGameComponent
    {
        public Microsoft.Xna.Framework.Graphics.Model model;
        public int flag;
        public int counter = 1;

        public Vector3 position = Vector3.Zero;

        public Vector3 velocity = Vector3.Zero;

        public Vector3 rotation = Vector3.Zero;

        public float SpeedValue = 1;

        public bool alive = false;

        public float scale = 1f;

        public Game1 game1;

        public gameComponent(Game game)
            : base(game)
        {
            // Throws InvalidCastException unless the Game passed in is a Game1.
            game1 = (Game1)game;
        }
        //END VARS
        //------------------------SETUP SPHERE COLLISION SETUP-----------------
        public BoundingSphere setupCollision(BoundingSphere colSphere)
        {
            // Copies the first mesh's sphere, scales its radius (10 at scale 2 becomes 20) and
            // moves the center to X -2000.
            colSphere = model.Meshes[0].BoundingSphere;
            colSphere.Radius = colSphere.Radius * scale;
            colSphere.Center.X = -2000;
            return colSphere;
        }

        public override void Initialize()
        {
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(GameTime gameTime)
        {
        }
        //END GAMECOMPONENT
    }
}
