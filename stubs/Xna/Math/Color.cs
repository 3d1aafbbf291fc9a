// Part of the XNA 3.1 stand-in (see README): 8-bit RGBA colour (in .Graphics, as in XNA 3.1).
namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }

        public static Color Black { get { return new Color(0, 0, 0); } }
    }
}
