using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace First3d_test {
    public class gameComponent : Microsoft.Xna.Framework.DrawableGameComponent {
        public Microsoft.Xna.Framework.Graphics.Model model;

        public Vector3 position = Vector3.Zero;
        public Vector3 rotation = Vector3.Zero;
        public float scale = 1f;
        public int counter = 1; //just a counter to cause countdowns
        public int flag; //used to communicate starts/stops
        public bool alive = false; //turns things on and off


        public Vector3 velocity = Vector3.Zero;
        public float SpeedValue = 1f;

        public gameComponent(Microsoft.Xna.Framework.Game game) : base(game) {
        }

        public BoundingSphere setupCollision(BoundingSphere colSphere) {
            colSphere = model.Meshes[0].BoundingSphere;
            //you multiply the radius by the scale. you have to do it to the radius and not the 
            //sphere because the sphere has a Vector3 in it and if you make it one number you 
            //can't do anything with it but move it around
            colSphere.Radius = colSphere.Radius * scale;
            //these next lines are to move where the collision sphere is if there is a mismatch
            //between the actual model center and what they tell you the center is. It should be
            //good without these but I have added it just in case...
            colSphere.Center.X = -2000;
            return colSphere;
        }
        public override void Initialize() {
        }

        public override void Update(Microsoft.Xna.Framework.GameTime gameTime) {
        }

        public override void Draw(Microsoft.Xna.Framework.GameTime gameTime) {
        }
    }
}
