using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using AlienHideout;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using XboxController;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlienHideout.Tests
{
    /// <summary>
    /// Runs the real TemplateGame headless, as Program starts it, with the virtual controller attached,
    /// and plays a script of steps against it from inside its own update loop.
    /// A step is a condition (Func&lt;bool&gt;): the script goes on once it holds, and one that never holds fails
    /// the test; a step may also be a list of steps.
    /// </summary>
    public sealed class GameRun : GameComponent
    {
        public readonly TemplateGame TheGame;
        public readonly VirtualController Pad;
        /// <summary>
        /// The innermost list being played is on top; a finished list is popped and the list that
        /// yielded it goes on.
        /// </summary>
        Stack<IEnumerator<object>> steps = new Stack<IEnumerator<object>>();
        Func<bool> waitingFor;
        /// <summary>
        /// Game time at which the current wait began; Timeout counts from here.
        /// </summary>
        TimeSpan waitStarted;
        public TimeSpan Timeout = TimeSpan.FromSeconds(20);
        /// <summary>
        /// Kept and rethrown by Play once Run has returned.
        /// </summary>
        Exception failure;

        /// <summary>
        /// MonoGame takes the GL entry points once per process, and each game's end (SDL_Quit) unloads the GL
        /// libraries: keeping them loaded keeps those entry points valid for the next game in this process.
        /// </summary>
        static GameRun()
        {
            // The handles are never freed, so the libraries stay loaded for the rest of the
            // process; TryLoad only returns false where one is absent.
            foreach (string library in new[] { "libGLdispatch.so.0", "libEGL.so.1", "libGL.so.1" })
                NativeLibrary.TryLoad(library, out IntPtr handle);
        }

        GameRun(TemplateGame game) : base(game)
        {
            TheGame = game;
            Pad = new VirtualController(game);
            game.Components.Add(Pad);
        }

        /// <summary>
        /// Starts a new game, plays the script and closes the game; rethrows what failed. A full game is the
        /// test's own switch of the Guide stand-in out of trial mode, switched back after.
        /// </summary>
        public static void Play(Func<GameRun, IEnumerable<object>> script, bool fullGame = false)
        {
            // All runs share this folder and nothing here empties it, so what one game saves is
            // there for the next.
            Environment.SetEnvironmentVariable("ALIENHIDEOUT_STORAGE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "alienhideout-tests"));
            // Before the game is built, so its constructor already sees the first values.
            ResetStatics();
            // Set before the game exists; the finally block puts trial mode back whatever happens.
            Microsoft.Xna.Framework.GamerServices.Guide.SimulateTrialMode = !fullGame;
            try
            {
                using (TemplateGame game = new TemplateGame())
                {
                    GameRun run = new GameRun(game);
                    // Pushed before the component is added; the first Update starts the script.
                    run.steps.Push(script(run).GetEnumerator());
                    game.Components.Add(run);
                    game.Run();
                    // A recorded failure is reported before the check below.
                    if (run.failure != null)
                        throw new Exception("game script failed", run.failure);
                    // The game may exit on its own before the script ends; any unfinished step
                    // fails the test here.
                    Assert.Empty(run.steps);
                }
            }
            finally
            {
                Microsoft.Xna.Framework.GamerServices.Guide.SimulateTrialMode = true;
            }
        }

        /// <summary>
        /// Taken on the first call, before any game in this process has run, and reused by every
        /// later one.
        /// </summary>
        static Dictionary<FieldInfo, object> firstStatics;

        /// <summary>
        /// The game and YEngine keep much in statics (lists that LoadAssets adds to, Engine.IsPaused, ...):
        /// before each game, give them back the values they had before the first one, with their lists emptied.
        /// </summary>
        static void ResetStatics()
        {
            if (firstStatics == null)
            {
                firstStatics = new Dictionary<FieldInfo, object>();
                foreach (Type type in typeof(TemplateGame).Assembly.GetTypes().Concat(typeof(YEngine.Engine).Assembly.GetTypes()))
                {
                    // Open generic types are skipped: their statics cannot be read without type
                    // arguments.
                    foreach (FieldInfo field in type.IsGenericTypeDefinition ? new FieldInfo[0] : type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        // Constants are skipped: they cannot be set.
                        if (!field.IsLiteral)
                            firstStatics[field] = field.GetValue(null) is Array array ? array.Clone() : field.GetValue(null);
                    }
                }
            }
            foreach (KeyValuePair<FieldInfo, object> pair in firstStatics)
            {
                // Lists and dictionaries are kept by reference: emptying the snapshot's object
                // empties what the field gets back. Arrays also implement IList and are left out.
                if (pair.Value is System.Collections.IDictionary || (pair.Value is System.Collections.IList && !(pair.Value is Array)))
                    pair.Value.GetType().GetMethod("Clear").Invoke(pair.Value, null);
                // Readonly statics are not reassigned; their collections are only emptied above.
                if (!pair.Key.IsInitOnly)
                    pair.Key.SetValue(null, pair.Value is Array array ? array.Clone() : pair.Value);
            }
        }

        /// <summary>
        /// Stops the song while the game's sound still runs: a song left playing may end during the shutdown and
        /// crash the process from MonoGame's streaming thread ("No instance running").
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
            base.Dispose(disposing);
        }

        public override void Update(GameTime gameTime)
        {
            try
            {
                if (waitingFor != null && !waitingFor())
                {
                    // Measured in game time since the wait began.
                    if (gameTime.TotalGameTime - waitStarted > Timeout)
                        throw new TimeoutException("a step did not happen in time: " + waitingFor.Method.Name);
                    return;
                }
                waitingFor = null;
                // A condition reached here is first checked in the next update, never this one:
                // Frames(0) waits one update, Frames(2) three.
                while (waitingFor == null && steps.Count > 0)
                {
                    if (!steps.Peek().MoveNext())
                        steps.Pop();
                    else if (steps.Peek().Current is IEnumerable<object>)
                        steps.Push(((IEnumerable<object>)steps.Peek().Current).GetEnumerator());
                    else
                        waitingFor = (Func<bool>)steps.Peek().Current;
                }
                // Restarted on every advance, so each wait gets the full Timeout.
                waitStarted = gameTime.TotalGameTime;
                if (steps.Count == 0)
                {
                    // Disabled so no further step runs while the game shuts down.
                    Enabled = false;
                    Game.Exit();
                }
            }
            catch (Exception e)
            {
                // The game exits instead of the exception leaving its loop; Play rethrows it.
                failure = e;
                Enabled = false;
                Game.Exit();
            }
        }

        /// <summary>A private field of the game, as the game's own code sees it.</summary>
        public T Field<T>(string name)
        {
            // An unknown name gives no field and throws NullReferenceException; a wrong T throws
            // InvalidCastException.
            return (T)typeof(TemplateGame).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(TheGame);
        }

        public void SetField(string name, object value)
        {
            typeof(TemplateGame).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(TheGame, value);
        }

        /// <summary>The game's GamePlayState, by name.</summary>
        public string State { get { return typeof(TemplateGame).GetField("gameState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TheGame).ToString(); } }

        public Func<bool> InState(string state)
        {
            return () => State == state;
        }

        /// <summary>Waits a number of frames.</summary>
        public Func<bool> Frames(int count)
        {
            // count is captured per call, so each result is a one-use countdown: Frames(2) holds
            // on its third check.
            return () => count-- <= 0;
        }

        /// <summary>
        /// Holds a button until the game's loop has seen it down, then lets go until it has seen it up
        /// (a slow frame runs several updates between two polls of the controller).
        /// </summary>
        public IEnumerable<object> Tap(Buttons button)
        {
            Pad.Press(button);
            // Polls player one only.
            yield return () => GamePad.GetState(PlayerIndex.One).IsButtonDown(button);
            // Two more frames down after the poll sees it, so the game's own update sees it too.
            yield return Frames(2);
            Pad.Release(button);
            yield return () => GamePad.GetState(PlayerIndex.One).IsButtonUp(button);
            yield return Frames(2);
        }

        #region Keyboard through SDL's event queue, as a real key press arrives
        /// <summary>
        /// Field order and sizes follow SDL2's keyboard event, with its keysym inline as scancode,
        /// sym, mod and unused.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct SDL_KeyboardEvent
        {
            public uint type, timestamp, windowID;
            public byte state, repeat, padding2, padding3;
            public int scancode, sym;
            public ushort mod;
            public uint unused;
        }

        /// <summary>
        /// SDL_PushEvent copies a whole SDL_Event, a 56-byte union in SDL2; the keyboard event is
        /// at its start and the rest stays zero.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 56)]
        struct SDL_Event
        {
            [FieldOffset(0)] public SDL_KeyboardEvent key;
        }

        [DllImport("libSDL2-2.0.so.0")] static extern int SDL_PushEvent(ref SDL_Event e);

        /// <summary>Holds or releases a keyboard key (SDL keycodes of letters and space are their ASCII codes).</summary>
        public void Key(Keys key, bool down)
        {
            int sym;
            if (key == Keys.Up) sym = 0x40000052;
            else if (key == Keys.Down) sym = 0x40000051;
            else if (key == Keys.Left) sym = 0x40000050;
            else if (key == Keys.Right) sym = 0x4000004F;
            else if (key == Keys.Enter) sym = 13;
            else if (key == Keys.Escape) sym = 27;
            else sym = char.ToLowerInvariant((char)key);
            // All other fields stay zero: no scancode, no modifiers, no repeat, window 0.
            SDL_Event e = new SDL_Event();
            // The first type is pushed for a press, the second for a release; state matches it.
            e.key.type = down ? 0x300u : 0x301u;
            e.key.state = (byte)(down ? 1 : 0);
            e.key.sym = sym;
            SDL_PushEvent(ref e);
        }

        /// <summary>Holds a key until the game has seen it down (and some frames more), then lets go until it has seen it up.</summary>
        public IEnumerable<object> Type(Keys key, int frames = 2)
        {
            Key(key, true);
            // Keyboard state changes only once the game's loop has taken the event from SDL's
            // queue.
            yield return () => Keyboard.GetState().IsKeyDown(key);
            yield return Frames(frames);
            Key(key, false);
            yield return () => Keyboard.GetState().IsKeyUp(key);
            yield return Frames(2);
        }
        #endregion
    }
}
