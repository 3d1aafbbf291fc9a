/*
 * Keeps groups of flat textured quads that share one texture per group and draws them with a
 * BasicEffect from the game's camera. AddQuads builds a group's quad objects, its
 * four-vertex-per-quad array with fixed texture coordinates and its two-triangle index pattern,
 * stores the group and returns the quads so callers can move, rotate, size or hide them directly.
 * Each DrawQuads call rebuilds vertex positions for the visible quads only and draws each group
 * with one indexed call, in the order the groups were added.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Bullet_Trap
{
    public class QuadManager
    {
        /// <summary>
        /// Read during drawing for the camera's view and projection matrices.
        /// </summary>
        private Game1 game;
        private GraphicsDevice graphics;
        private BasicEffect effect;

        public QuadManager(Game1 gamea, GraphicsDevice graphicsa)
        {
            game = gamea;
            graphics = graphicsa;
            // One effect serves every group; its texture is reassigned before each group is drawn.
            effect = new BasicEffect(graphics, null);
        }


        /// <summary>
        /// Lies in the XZ plane, centred on position and turned by rotation radians about the Y
        /// axis, with halfWidth and halfHeight as its half extents.
        /// </summary>
        public class Quad
        {
            public bool hidden;

            public Vector3 position = Vector3.Zero;
            public float scale = 1.0f;
            public float rotation;
            public float halfWidth;
            public float halfHeight;

            public Model model;
        }

        public class QuadList
        {
            public VertexDeclaration vertexDeclaration;
            public VertexPositionTexture[] vertexBuffer;
            public short[] indexBuffer;

            public Texture2D texture;
            public Quad[] quads;

        }

        /// <summary>
        /// Groups in the order AddQuads created them, which is also their draw order.
        /// </summary>
        List<QuadList> QLList = new List<QuadList>();

        /// <summary>
        /// Indices are shorts, so the highest vertex index (numQuads-1)*4+3 must stay within 32767,
        /// which limits a group to 8192 quads.
        /// </summary>
        public Quad[] AddQuads(int numQuads, Texture2D texture)
        {
            QuadList ql = new QuadList();
            ql.quads = new Quad[numQuads];

            for (int i = 0; i < numQuads; i++)
            {
                ql.quads[i] = new Quad();
            }

            ql.vertexDeclaration = new VertexDeclaration(graphics, VertexPositionTexture.VertexElements);

            ql.vertexBuffer = new VertexPositionTexture[numQuads * 4];

            for (int i = 0; i < numQuads; i++)
            {
                // Texture coordinates are set once here; DrawQuads only overwrites positions.
                ql.vertexBuffer[i * 4] = new VertexPositionTexture(new Vector3(0, 0, 0), new Vector2(0, 1));
                ql.vertexBuffer[i * 4 + 1] = new VertexPositionTexture(new Vector3(0, 0, 0), new Vector2(1, 1));
                ql.vertexBuffer[i * 4 + 2] = new VertexPositionTexture(new Vector3(0, 0, 0), new Vector2(1, 0));
                ql.vertexBuffer[i * 4 + 3] = new VertexPositionTexture(new Vector3(0, 0, 0), new Vector2(0, 0));
            }

            ql.indexBuffer = new short[numQuads * 6];

            for (int i = 0; i < numQuads; i++)
            {
                // Each quad uses the triangles (0,2,1) and (0,3,2) relative to its first vertex
                // slot, so any four packed slots form a quad.
                ql.indexBuffer[i * 6] = (short)(i * 4);
                ql.indexBuffer[i * 6 + 1] = (short)(i * 4 + 2);
                ql.indexBuffer[i * 6 + 2] = (short)(i * 4 + 1);
                ql.indexBuffer[i * 6 + 3] = (short)(i * 4);
                ql.indexBuffer[i * 6 + 4] = (short)(i * 4 + 3);
                ql.indexBuffer[i * 6 + 5] = (short)(i * 4 + 2);
            }

            ql.texture = texture;

            QLList.Add(ql);

            return ql.quads;
        }

        public void DrawQuads()
        {
            // Final colour is source times destination plus destination.
            graphics.RenderState.AlphaBlendEnable = true;
            graphics.RenderState.SourceBlend = Blend.DestinationColor;
            graphics.RenderState.DestinationBlend = Blend.One;
            graphics.RenderState.BlendFunction = BlendFunction.Add;

            foreach (QuadList ql in QLList)
            {
                graphics.VertexDeclaration = ql.vertexDeclaration;

                int numVisible = 0;
                int numVertices = 0;

                graphics.Textures[0] = ql.texture;

                foreach (Quad q in ql.quads)
                {
                    if (!q.hidden)
                    {
                        // The corners are found as two diagonals from the centre. With halfWidth =
                        // halfHeight = 1 and rotation 0, angle and otherAngle are both pi/4 and
                        // radius is sqrt(2), so Axis1 = (1,0,1) and Axis2 = (1,0,-1).
                        float angle = (float)Math.Atan(q.halfWidth / q.halfHeight);
                        float otherAngle = MathHelper.PiOver2 - angle;
                        float radius = (float)Math.Sqrt(q.halfWidth * q.halfWidth + q.halfHeight * q.halfHeight);
                        Vector3 Axis1 = (float)Math.Sin(q.rotation + otherAngle) * Vector3.UnitX * radius
                            + (float)Math.Cos(q.rotation + otherAngle) * Vector3.UnitZ * radius;
                        Vector3 Axis2 = (float)Math.Cos(q.rotation + angle) * Vector3.UnitX * radius
                            + (float)Math.Sin(q.rotation + angle) * -Vector3.UnitZ * radius;
                        // Visible quads are packed into the front slots, so hidden ones leave no
                        // gaps. Slots past numVertices keep old positions but are not drawn.
                        ql.vertexBuffer[numVertices].Position = q.position + Axis1;
                        ql.vertexBuffer[numVertices + 1].Position = q.position + Axis2;
                        ql.vertexBuffer[numVertices + 2].Position = q.position - Axis1;
                        ql.vertexBuffer[numVertices + 3].Position = q.position - Axis2;

                        numVisible++;
                        numVertices += 4;
                    }
                }
                if (numVisible > 0)
                {
                    graphics.RenderState.PointSpriteEnable = true;
                    Matrix transform = Matrix.Identity * game.camera.view * game.camera.projection;

                    effect.World = Matrix.Identity;
                    effect.View = game.camera.view;
                    effect.Projection = game.camera.projection;
                    // This is the group texture placed in slot 0 above.
                    effect.Texture = (Texture2D)graphics.Textures[0];
                    effect.TextureEnabled = true;

                    effect.Begin();
                    foreach (EffectPass pass in effect.CurrentTechnique.Passes)
                    {
                        pass.Begin();


                        // numVisible quads need numVisible*2 triangles, read from the first
                        // numVisible*6 indices.
                        graphics.DrawUserIndexedPrimitives<VertexPositionTexture>(
                            PrimitiveType.TriangleList, ql.vertexBuffer, 0, numVertices, ql.indexBuffer, 0, numVisible * 2);

                        pass.End();
                    }
                    effect.End();

                    graphics.RenderState.PointSpriteEnable = false;
                }
            }
        }

    }
}
