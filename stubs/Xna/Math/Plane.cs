// Part of the XNA 3.1 stand-in (see README): plane Normal . p + D = 0 (the games set Normal and D and test sides themselves).
namespace Microsoft.Xna.Framework
{
    public struct Plane
    {
        public Vector3 Normal;
        public float D;
    }
}
