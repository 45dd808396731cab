using System;
using System.Collections.Generic;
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
        Stack<IEnumerator<object>> steps = new Stack<IEnumerator<object>>();
        Func<bool> waitingFor;
        TimeSpan waitStarted;
        public TimeSpan Timeout = TimeSpan.FromSeconds(20);
        Exception failure;

        /// <summary>
        /// Keeps the GL libraries loaded for the whole test process: between two games SDL unloads and reloads
        /// them, and MonoGame's GL entry points, kept from the first game, would point at the old copies.
        /// </summary>
        static GameRun()
        {
            NativeLibrary.TryLoad("libGL.so.1", out _);
            NativeLibrary.TryLoad("libEGL.so.1", out _);
        }

        GameRun(TemplateGame game) : base(game)
        {
            TheGame = game;
            Pad = new VirtualController(game);
            game.Components.Add(Pad);
        }

        /// <summary>
        /// Starts a new game, plays the script and closes the game; rethrows what failed.
        /// </summary>
        public static void Play(Func<GameRun, IEnumerable<object>> script)
        {
            Environment.SetEnvironmentVariable("ALIENHIDEOUT_STORAGE", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "alienhideout-tests"));
            using (TemplateGame game = new TemplateGame())
            {
                GameRun run = new GameRun(game);
                run.steps.Push(script(run).GetEnumerator());
                game.Components.Add(run);
                game.Run();
                if (run.failure != null)
                    throw new Exception("game script failed", run.failure);
                Assert.Empty(run.steps);
            }
        }

        public override void Update(GameTime gameTime)
        {
            try
            {
                if (waitingFor != null && !waitingFor())
                {
                    if (gameTime.TotalGameTime - waitStarted > Timeout)
                        throw new TimeoutException("a step did not happen in time: " + waitingFor.Method.Name);
                    return;
                }
                waitingFor = null;
                while (waitingFor == null && steps.Count > 0)
                {
                    if (!steps.Peek().MoveNext())
                        steps.Pop();
                    else if (steps.Peek().Current is IEnumerable<object>)
                        steps.Push(((IEnumerable<object>)steps.Peek().Current).GetEnumerator());
                    else
                        waitingFor = (Func<bool>)steps.Peek().Current;
                }
                waitStarted = gameTime.TotalGameTime;
                if (steps.Count == 0)
                {
                    Enabled = false;
                    Game.Exit();
                }
            }
            catch (Exception e)
            {
                failure = e;
                Enabled = false;
                Game.Exit();
            }
        }

        /// <summary>A private field of the game, as the game's own code sees it.</summary>
        public T Field<T>(string name)
        {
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
            return () => count-- <= 0;
        }

        /// <summary>Presses and releases a controller button over two frames.</summary>
        public IEnumerable<object> Tap(Buttons button)
        {
            Pad.Press(button);
            yield return Frames(3);
            Pad.Release(button);
            yield return Frames(3);
        }

        #region Keyboard through SDL's event queue, as a real key press arrives
        [StructLayout(LayoutKind.Sequential)]
        struct SDL_KeyboardEvent
        {
            public uint type, timestamp, windowID;
            public byte state, repeat, padding2, padding3;
            public int scancode, sym;
            public ushort mod;
            public uint unused;
        }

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
            SDL_Event e = new SDL_Event();
            e.key.type = down ? 0x300u : 0x301u;
            e.key.state = (byte)(down ? 1 : 0);
            e.key.sym = sym;
            SDL_PushEvent(ref e);
        }

        public IEnumerable<object> Type(Keys key)
        {
            Key(key, true);
            yield return Frames(3);
            Key(key, false);
            yield return Frames(3);
        }
        #endregion
    }
}
