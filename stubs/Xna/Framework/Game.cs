// Part of the XNA 3.1 stand-in (see README): the game loop; no window is opened, one frame per line of pad input.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex { One, Two, Three, Four }

    public class GameTime
    {
        internal GameTime(TimeSpan elapsed, TimeSpan total) { ElapsedGameTime = elapsed; TotalGameTime = total; }
        public TimeSpan ElapsedGameTime { get; }
        public TimeSpan TotalGameTime { get; }
    }

    public class GameWindow
    {
        readonly Game game;
        internal GameWindow(Game game) { this.game = game; }
        public Rectangle ClientBounds
        {
            get
            {
                GraphicsDeviceManager g = game.graphicsManager;
                return new Rectangle(0, 0, g?.PreferredBackBufferWidth ?? 1280, g?.PreferredBackBufferHeight ?? 720);
            }
        }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game) { game.graphicsManager = this; }
        public int PreferredBackBufferWidth { get; set; } = 1280;
        public int PreferredBackBufferHeight { get; set; } = 720;
        public GraphicsDevice GraphicsDevice { get; private set; }
        internal void CreateDevice() { GraphicsDevice = new GraphicsDevice(PreferredBackBufferWidth, PreferredBackBufferHeight); }
    }

    public class Game : IDisposable
    {
        static readonly TimeSpan Frame = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        internal GraphicsDeviceManager graphicsManager;
        readonly List<GameComponent> notYetInitialized = new List<GameComponent>();
        bool initialized, exitRequested;

        public Game()
        {
            Components = new GameComponentCollection(this);
            Content = new ContentManager();
            Window = new GameWindow(this);
        }

        public GameComponentCollection Components { get; }
        public ContentManager Content { get; }
        public GameWindow Window { get; }
        public GraphicsDevice GraphicsDevice => graphicsManager?.GraphicsDevice;

        public void Run()
        {
            GamePad.Reset();
            Gamer.Reset();
            exitRequested = false;
            graphicsManager?.CreateDevice();
            Initialize();
            TimeSpan total = TimeSpan.Zero;
            while (!exitRequested && GamePad.Advance())
            {
                total += Frame;
                GameTime time = new GameTime(Frame, total);
                Update(time);
                Draw(time);
            }
            UnloadContent();
        }

        public void Exit() { exitRequested = true; }

        protected virtual void Initialize()
        {
            while (notYetInitialized.Count > 0)
            {
                GameComponent c = notYetInitialized[0];
                notYetInitialized.RemoveAt(0);
                c.Initialize();
            }
            initialized = true;
            LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent c in Components.OrderBy(c => c.UpdateOrder).ToList())
                if (c.Enabled) c.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (DrawableGameComponent c in Components.OfType<DrawableGameComponent>().OrderBy(c => c.DrawOrder).ToList())
                if (c.Visible) c.Draw(gameTime);
        }

        internal void ComponentAdded(GameComponent c)
        {
            if (initialized) c.Initialize();
            else notYetInitialized.Add(c);
        }

        internal void ComponentRemoved(GameComponent c) { notYetInitialized.Remove(c); }

        public void Dispose()
        {
            foreach (GameComponent c in Components.ToList()) c.Dispose();
        }
    }
}
