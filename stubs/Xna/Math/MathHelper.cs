// Part of the XNA 3.1 stand-in (see README): float math constants and helpers.
namespace Microsoft.Xna.Framework
{
    public static class MathHelper
    {
        public const float PiOver2 = (float)(System.Math.PI / 2);

        public static float ToRadians(float degrees) { return degrees * (float)(System.Math.PI / 180); }
    }
}
