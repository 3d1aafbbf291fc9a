// Part of the XNA 3.1 stand-in (see README): the placeholder model, one mesh of radius 20 at the origin with one BasicEffect.
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Model
    {
        internal Model() { Meshes = new ModelMeshCollection(new[] { new ModelMesh() }); }
        public ModelMeshCollection Meshes { get; }
    }

    public sealed class ModelMesh
    {
        internal ModelMesh() { Effects = new ModelEffectCollection(new Effect[] { new BasicEffect(null, null) }); }
        public BoundingSphere BoundingSphere => new BoundingSphere(Vector3.Zero, 20f);
        public ModelEffectCollection Effects { get; }
        public void Draw() { }
    }

    public sealed class ModelMeshCollection : ReadOnlyCollection<ModelMesh>
    {
        internal ModelMeshCollection(ModelMesh[] meshes) : base(meshes) { }
    }

    public sealed class ModelEffectCollection : ReadOnlyCollection<Effect>
    {
        internal ModelEffectCollection(Effect[] effects) : base(effects) { }
    }
}
