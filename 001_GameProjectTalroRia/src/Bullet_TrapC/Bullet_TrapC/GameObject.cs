/*
 * Holds the state shared by game objects: model, transform, motion, counters and a collision
 * sphere, with setupCol building that sphere from the model.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

namespace Bullet_Trap
{
    public class GameObject
    {
        public Model model;
        public Vector3 position = Vector3.Zero;
        public Vector3 rotation = Vector3.Zero;
        public float scale = 1.0f;
        public int counter = 1;
        public int CPlayerNode = 1;
        public int NPlayerNode = 1;
        public Vector3 velocity = Vector3.Zero;
        public float SpeedValue = 1.0f;
        public int flag;
        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero, 0f);

        public bool alive;

        /// <summary>
        /// Needs a loaded model with at least one mesh; only the radius is scaled, not the centre.
        /// </summary>
        public void setupCol()
        {
            colSphere = model.Meshes[0].BoundingSphere;
            colSphere.Radius *= scale;
        }
    }
}
