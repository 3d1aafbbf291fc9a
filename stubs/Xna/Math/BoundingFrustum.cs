// Part of the XNA 3.1 stand-in (see README): view frustum given by a view * projection matrix.
namespace Microsoft.Xna.Framework
{
    public class BoundingFrustum
    {
        public BoundingFrustum(Matrix value) { Matrix = value; }

        public Matrix Matrix { get; set; }
    }
}
