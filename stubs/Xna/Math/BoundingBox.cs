// Part of the XNA 3.1 stand-in (see README): axis-aligned box for collision tests.
namespace Microsoft.Xna.Framework
{
    public struct BoundingBox
    {
        public Vector3 Min, Max;

        public BoundingBox(Vector3 min, Vector3 max) { Min = min; Max = max; }

        public bool Intersects(BoundingBox box)
        {
            if (Max.X < box.Min.X || Min.X > box.Max.X || Max.Y < box.Min.Y || Min.Y > box.Max.Y) return false;
            return Max.Z >= box.Min.Z && Min.Z <= box.Max.Z;
        }

        // Distance from the centre to its nearest point in the box, compared with the radius.
        public bool Intersects(BoundingSphere sphere)
        {
            Vector3 c = sphere.Center, p = c;
            p.X = p.X > Max.X ? Max.X : p.X; p.X = p.X < Min.X ? Min.X : p.X;
            p.Y = p.Y > Max.Y ? Max.Y : p.Y; p.Y = p.Y < Min.Y ? Min.Y : p.Y;
            p.Z = p.Z > Max.Z ? Max.Z : p.Z; p.Z = p.Z < Min.Z ? Min.Z : p.Z;
            Vector3 d = c - p;
            return Vector3.Dot(d, d) <= sphere.Radius * sphere.Radius;
        }
    }
}
