// Part of the XNA 3.1 stand-in (see README): effects, their parameters, techniques and passes; values are kept, nothing is shaded.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Graphics
{
    public class EffectPool { }

    public class Effect
    {
        internal Effect() { CurrentTechnique = Techniques["Default"]; }
        public EffectParameterCollection Parameters { get; } = new EffectParameterCollection();
        public EffectTechniqueCollection Techniques { get; } = new EffectTechniqueCollection();
        public EffectTechnique CurrentTechnique { get; set; }
        public void Begin() { }
        public void End() { }
    }

    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device, EffectPool effectPool) { }
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Vector3 AmbientLightColor { get; set; }
        public Vector3 DiffuseColor { get; set; } = Vector3.One;
        public Vector3 SpecularColor { get; set; } = Vector3.One;
        public Vector3 EmissiveColor { get; set; }
        public bool TextureEnabled { get; set; }
        public bool PreferPerPixelLighting { get; set; }
        public Texture2D Texture { get; set; }
        public void EnableDefaultLighting() { }
    }

    public sealed class EffectParameter
    {
        internal EffectParameter() { }
        internal object Value { get; private set; }
        public void SetValue(Matrix value) { Value = value; }
    }

    public sealed class EffectParameterCollection
    {
        readonly Dictionary<string, EffectParameter> byName = new Dictionary<string, EffectParameter>();
        internal EffectParameterCollection() { }
        public EffectParameter this[string name]
        {
            get { if (!byName.TryGetValue(name, out EffectParameter p)) byName[name] = p = new EffectParameter(); return p; }
        }
    }

    public sealed class EffectTechnique
    {
        internal EffectTechnique() { }
        public EffectPassCollection Passes { get; } = new EffectPassCollection();
    }

    public sealed class EffectTechniqueCollection
    {
        readonly Dictionary<string, EffectTechnique> byName = new Dictionary<string, EffectTechnique>();
        internal EffectTechniqueCollection() { }
        public EffectTechnique this[string name]
        {
            get { if (!byName.TryGetValue(name, out EffectTechnique t)) byName[name] = t = new EffectTechnique(); return t; }
        }
    }

    public sealed class EffectPass
    {
        internal EffectPass() { }
        public void Begin() { }
        public void End() { }
    }

    public sealed class EffectPassCollection : ReadOnlyCollection<EffectPass>
    {
        internal EffectPassCollection() : base(new[] { new EffectPass() }) { }
    }
}
