// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices (Xbox LIVE services): nobody is signed in,
// the game runs as a trial unless a test sets Guide.SimulateTrialMode = false, message boxes are written to the
// console and answer at once.
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// An IAsyncResult that is complete when made (used by the stand-in Begin/End pairs).
    /// </summary>
    internal class CompletedAsyncResult : IAsyncResult
    {
        public object Result;

        public CompletedAsyncResult(object result, object state)
        {
            Result = result;
            AsyncState = state;
            AsyncWaitHandle = new ManualResetEvent(true);
        }

        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get; private set; }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }

        /// <summary>
        /// Makes a completed result and calls the callback with it.
        /// </summary>
        public static IAsyncResult Complete(object result, AsyncCallback callback, object state)
        {
            CompletedAsyncResult asyncResult = new CompletedAsyncResult(result, state);
            if (callback != null)
            {
                callback(asyncResult);
            }
            return asyncResult;
        }
    }

    /// <summary>
    /// Icon of a message box.
    /// </summary>
    public enum MessageBoxIcon
    {
        None
    }

    /// <summary>
    /// The Xbox Guide: trial state, message boxes, marketplace.
    /// </summary>
    public static class Guide
    {
        /// <summary>True (unpaid) until a test sets it to false.</summary>
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        /// <summary>The Guide is never left open: message boxes close at once.</summary>
        public static bool IsVisible { get { return false; } }

        /// <summary>
        /// Shows a message box: writes its title, text and buttons to the console in one line, then answers at once
        /// with the first button (index 0) and calls the callback.
        /// </summary>
        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text,
            IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine("{0}: {1} [{2}]", title, text, string.Join("] [", buttons));
            return CompletedAsyncResult.Complete(0, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((CompletedAsyncResult)result).Result;
        }

        /// <summary>
        /// Opens the marketplace: nothing is bought, so the trial stays.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player) { }
    }

    /// <summary>
    /// A player.
    /// </summary>
    public class Gamer
    {
        static SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        /// <summary>The signed-in gamers (nobody).</summary>
        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }
    }

    /// <summary>
    /// A signed-in player.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        GameDefaults gameDefaults = new GameDefaults();

        public GameDefaults GameDefaults { get { return gameDefaults; } }
    }

    /// <summary>
    /// The signed-in players by controller.
    /// </summary>
    public class SignedInGamerCollection
    {
        /// <summary>Nobody is signed in: null for every controller.</summary>
        public SignedInGamer this[PlayerIndex index] { get { return null; } }
    }

    /// <summary>
    /// A player's preferences.
    /// </summary>
    public class GameDefaults
    {
        public bool InvertYAxis { get; internal set; }
    }

    /// <summary>
    /// Raised when a player signs in.
    /// </summary>
    public class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; private set; }
    }

    /// <summary>
    /// Pumps the gamer services (nothing to do here).
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
