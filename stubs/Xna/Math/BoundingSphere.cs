// Part of the XNA 3.1 stand-in (see README): sphere for collision tests.
namespace Microsoft.Xna.Framework
{
    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius) { Center = center; Radius = radius; }

        // Spheres that only touch do not intersect; a NaN distance counts as a hit, as in XNA.
        public bool Intersects(BoundingSphere other)
        {
            Vector3 d = Center - other.Center;
            float r = Radius + other.Radius;
            return !(r * r <= Vector3.Dot(d, d));
        }

        public bool Intersects(BoundingBox box) { return box.Intersects(this); }
    }
}
