// Part of the XNA 3.1 stand-in (see README): game components and the game's collection of them.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework
{
    public class GameComponent : IDisposable
    {
        public GameComponent(Game game) { Game = game; }
        public Game Game { get; }
        public bool Enabled { get; set; } = true;
        public int UpdateOrder { get; set; }
        public virtual void Initialize() { }
        public virtual void Update(GameTime gameTime) { }
        // As in XNA, a disposed component leaves its game's Components.
        public void Dispose() { Game?.Components.Remove(this); }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game) { }
        public bool Visible { get; set; } = true;
        public int DrawOrder { get; set; }
        public virtual void Draw(GameTime gameTime) { }
    }

    public sealed class GameComponentCollection : Collection<GameComponent>
    {
        readonly Game game;
        internal GameComponentCollection(Game game) { this.game = game; }

        protected override void InsertItem(int index, GameComponent item)
        {
            base.InsertItem(index, item);
            game.ComponentAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            game.ComponentRemoved(this[index]);
            base.RemoveItem(index);
        }
    }
}
