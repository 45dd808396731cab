#region Using Directives
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace YEngine
{
    /// <summary>
    /// Where the game is in its life. Names with the same meaning share one value.
    /// </summary>
    public enum StateOfGame
    {
        Menu = 0,
        /// <summary>
        /// MENU and Menu are the same constant, so a switch can have only one of them as a case
        /// label.
        /// </summary>
        MENU = Menu,
        Loading,
        LOADING = Loading,
        Powerup,
        /// <summary>
        /// Values run Menu 0, Loading 1, Powerup 2, PLAY and Running 3, BackToMenu 4, RESUME 5. A
        /// member inserted earlier shifts every value after it.
        /// </summary>
        PLAY,
        Running = PLAY,
        BackToMenu,
        RESUME
    }

    /// <summary>
    /// What the player's input asked of the game this frame.
    /// </summary>
    public enum TriggerStates
    {
        Unset = 0,
        SelectButton,
        PauseGame,
        StartGamePlay,
        Credits
    }

    /// <summary>
    /// The hub of YEngine: graphics, content, services, input devices, sound, camera and
    /// the state of the game, all static so that every part of the game reaches them.
    /// </summary>
    public static class Engine
    {
        #region Fields
        /// <summary>
        /// These stay null until SetupEngine has run.
        /// </summary>
        public static GraphicsDevice GraphicsDevice;
        public static SpriteBatch SpriteBatch;
        public static ContentManager Content;
        public static GameServiceContainer Services;
        /// <summary>
        /// Starts as a zero GameTime, so reads made before the first Update never see null.
        /// </summary>
        public static GameTime GameTime = new GameTime();
        /// <summary>Turn speed of the player, radians per frame at full stick.</summary>
        public static float TurnSpeed = 0.02f;

        public static StateOfGame StateOfGame = StateOfGame.Menu;
        public static TriggerStates TriggerState = TriggerStates.Unset;
        public static bool IsPaused;
        public static bool InvertY;
        public static bool LockGamePaddevice;

        public static KeyboardDevice KeyBoardDevice;
        public static GamepadDevice GamePadDevice;
        public static Sound GameSound;
        public static GameScreen BackgroundScreen;
        public static Camera camera;
        public static AvatarRenderer avatarRenderer;
        public static AvatarDescription avatarDescription;

        /// <summary>The level manager that runs the menus and levels (set by its ctor).</summary>
        internal static LevelManager levelManager;
        #endregion

        #region Properties
        /// <summary>
        /// The title-safe area: 90% of the viewport, centred.
        /// </summary>
        public static Rectangle SafeArea
        {
            get
            {
                Viewport viewport = GraphicsDevice.Viewport;
                int width = (int)(viewport.Width * 0.9f);
                int height = (int)(viewport.Height * 0.9f);
                // For example, a 1280x720 viewport at (0,0) gives a 1152x648 area at (64,36). Odd
                // margins round down because of integer division.
                return new Rectangle(viewport.X + (viewport.Width - width) / 2, viewport.Y + (viewport.Height - height) / 2, width, height);
            }
        }
        #endregion

        /// <summary>
        /// Sets up the engine on the game's graphics device. Content paths are relative to the output folder.
        /// </summary>
        public static void SetupEngine(GraphicsDeviceManager graphics)
        {
            GraphicsDevice = graphics.GraphicsDevice;
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Services = new GameServiceContainer();
            // ContentManager finds the graphics device through this service, so it must be
            // registered before anything loads through Content.
            Services.AddService(typeof(IGraphicsDeviceService), graphics);
            Content = new ContentManager(Services, "");
            BackgroundScreen = new GameScreen("Background");
            BackgroundScreen.Visible = true;
        }

        /// <summary>
        /// Reads the input devices, turns the player's input into a TriggerState and
        /// updates the level manager (and through it the menus).
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            // Stored first so that everything updated below, the level manager included, reads
            // this frame's time.
            GameTime = gameTime;
            if (KeyBoardDevice != null)
                KeyBoardDevice.Update();
            // while paused the game itself reads the pad once a frame (to notice a reconnection)
            if (GamePadDevice != null && !IsPaused)
                GamePadDevice.Update();

            // Cleared every frame, so a trigger lasts a single frame. It is set before
            // levelManager.Update so the levels see this frame's value.
            TriggerState = TriggerStates.Unset;
            // The flag suppresses the pause check for exactly one frame and then clears itself.
            if (LevelManager.LockTriggerStateOnce)
                LevelManager.LockTriggerStateOnce = false;
            else if (WasPressed(Buttons.Start, Keys.P))
                TriggerState = TriggerStates.PauseGame;

            // levelManager is null until a LevelManager is constructed. Before that, Update only
            // reads input.
            if (levelManager != null)
                levelManager.Update();
        }

        /// <summary>
        /// True in the frame the pad button or the keyboard key went down.
        /// </summary>
        internal static bool WasPressed(Buttons button, Keys key)
        {
            // A device that is null counts as not pressed. Either the pad or the keyboard is
            // enough.
            return (GamePadDevice != null && GamePadDevice.WasButtonPressed(button)) ||
                (KeyBoardDevice != null && KeyBoardDevice.WasKeyPressed(key));
        }
    }
}
