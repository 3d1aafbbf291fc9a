// Part of the XNA 3.1 stand-in (see README): gamer services; local profiles only, no overlay, no marketplace, storage chosen at once.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        // The game is unpaid: the trial check stays in force; only a test may change it.
        public static bool IsTrialMode { get; internal set; } = true;
        public static bool SimulateTrialMode { get; set; }
        public static bool IsVisible => false;

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (!onlineOnly && Gamer.signedIn.Count == 0)
                for (int i = 0; i < 4; i++) Gamer.signedIn.Add(new SignedInGamer((PlayerIndex)i));
        }

        public static void ShowMarketplace(PlayerIndex player) { }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            IAsyncResult result = new CompletedResult(state);
            callback?.Invoke(result);
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result) { return new StorageDevice(); }

        sealed class CompletedResult : IAsyncResult
        {
            internal CompletedResult(object state) { AsyncState = state; }
            public object AsyncState { get; }
            public WaitHandle AsyncWaitHandle => new ManualResetEvent(true);
            public bool CompletedSynchronously => true;
            public bool IsCompleted => true;
        }
    }

    public abstract class Gamer
    {
        internal static readonly List<SignedInGamer> signedIn = new List<SignedInGamer>();
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection(signedIn);
        internal static void Reset() { signedIn.Clear(); }
    }

    public sealed class SignedInGamer : Gamer
    {
        internal SignedInGamer(PlayerIndex playerIndex) { PlayerIndex = playerIndex; }
        public PlayerIndex PlayerIndex { get; }
        public bool IsSignedInToLive => false;
    }

    public sealed class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection(IList<SignedInGamer> gamers) : base(gamers) { }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }
}
