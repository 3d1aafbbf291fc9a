// Part of the XNA 3.1 stand-in (see README): the content manager; the art is missing, so each asset is a blank placeholder, one per name.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();
        internal ContentManager() { }
        public string RootDirectory { get; set; } = "";

        public T Load<T>(string assetName)
        {
            string key = assetName.Replace('\\', '/');
            if (!loaded.TryGetValue(key, out object asset))
                loaded[key] = asset = Placeholder(typeof(T), assetName);
            return (T)asset;
        }

        static object Placeholder(Type type, string assetName)
        {
            if (type == typeof(Texture2D)) return new Texture2D();
            if (type == typeof(SpriteFont)) return new SpriteFont();
            if (type == typeof(Effect)) return new Effect();
            if (type == typeof(Model)) return new Model();
            throw new NotSupportedException("No placeholder for " + type.Name + " asset " + assetName);
        }
    }
}
