// Part of the XNA 3.1 stand-in (see README): the graphics device, render states, textures, sprites and vertices; all keep what is set on them and draw nothing.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum Blend { Zero, One, SourceAlpha, InverseSourceAlpha, DestinationColor }
    public enum BlendFunction { Add, Subtract }
    public enum CompareFunction { Always, GreaterEqual }
    public enum PrimitiveType { TriangleList }

    public class GraphicsDevice
    {
        internal GraphicsDevice(int width, int height)
        {
            Viewport = new Viewport { X = 0, Y = 0, Width = width, Height = height, MinDepth = 0, MaxDepth = 1 };
        }
        public RenderState RenderState { get; } = new RenderState();
        public Viewport Viewport { get; }
        public TextureCollection Textures { get; } = new TextureCollection();
        public VertexDeclaration VertexDeclaration { get; set; }
        public void Clear(Color color) { }
        public void DrawUserIndexedPrimitives<T>(PrimitiveType primitiveType, T[] vertexData, int vertexOffset, int numVertices,
            short[] indexData, int indexOffset, int primitiveCount) { }
    }

    public class RenderState
    {
        public bool AlphaBlendEnable { get; set; }
        public bool AlphaTestEnable { get; set; }
        public bool DepthBufferEnable { get; set; } = true;
        public bool PointSpriteEnable { get; set; }
        public Blend SourceBlend { get; set; } = Blend.One;
        public Blend DestinationBlend { get; set; } = Blend.Zero;
        public BlendFunction BlendFunction { get; set; }
        public CompareFunction AlphaFunction { get; set; }
        public int ReferenceAlpha { get; set; }
    }

    public abstract class Texture { }

    public class Texture2D : Texture { internal Texture2D() { } }

    public sealed class TextureCollection
    {
        readonly Texture[] textures = new Texture[16];
        internal TextureCollection() { }
        public Texture this[int index] { get => textures[index]; set => textures[index] = value; }
    }

    public class SpriteFont
    {
        internal SpriteFont() { }
        public Vector2 MeasureString(string text) { return new Vector2(10 * text.Length, 20); }
    }

    public class SpriteBatch
    {
        public SpriteBatch(GraphicsDevice graphicsDevice) { }
        public void Begin() { }
        public void End() { }
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color) { }
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color) { }
    }

    public struct VertexElement { }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements) { Elements = elements; }
        internal VertexElement[] Elements { get; }
    }

    public struct VertexPositionTexture
    {
        public static readonly VertexElement[] VertexElements = new VertexElement[2];
        public Vector3 Position;
        public Vector2 TextureCoordinate;
        public VertexPositionTexture(Vector3 position, Vector2 textureCoordinate) { Position = position; TextureCoordinate = textureCoordinate; }
    }
}
