/*
 * Holds the transform, motion, liveness and collision-sphere fields of a scene object, plus a
 * helper that sizes the sphere from the object's model.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace First3d_test
{
    public class GameObject
    {
        public Model model;

        public Vector3 position = Vector3.Zero;
        public Vector3 rotation = Vector3.Zero;
        public float scale = 1;
        public int counter = 1;
        public int  CPlayerNode = 1;
        public int NPlayerNode = 1;
        public Vector3 velocity = Vector3.Zero;
        public float SpeedValue = 1;
        public int flag;
        public bool alive;

        public BoundingSphere colSphere = new BoundingSphere(Vector3.Zero,0);

        /// <summary>
        /// Copies the first mesh's bounding sphere and multiplies its radius by scale; model must
        /// already be set.
        /// </summary>
        public void setupCol()
        {
            colSphere = model.Meshes[0].BoundingSphere;
            colSphere.Radius *= scale;
        }
    }
}
