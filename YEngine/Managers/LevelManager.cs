#region Using Directives
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace YEngine
{
    /// <summary>
    /// Who has the screen: the menus (MainMenu = 0), the game's level (InLevel), or the
    /// moment after the last level, before the menus come back (AfterLevelComplete).
    /// </summary>
    public enum LevelManagerState
    {
        MainMenu = 0,
        AfterLevelComplete,
        InLevel
    }

    /// <summary>
    /// The answer to the storage question.
    /// </summary>
    public enum DecisionState
    {
        none = 0,
        yes,
        no
    }

    /// <summary>
    /// Runs the menu system and hands the levels over to the game and back:
    /// a chosen mode makes the first level's play screen visible and moves the game to Powerup;
    /// the pause menu, Back To Menu and the end of the game bring the menus back.
    /// </summary>
    public class LevelManager
    {
        /// <summary>The mode chosen on the mode screen.</summary>
        public enum LMGameTheme
        {
            adventure,
            wipeout
        }

        #region Fields
        public static DecisionState decisionState = DecisionState.none;
        /// <summary>True while the "Exit game?" dialog is shown.</summary>
        public static bool confirmExit;
        public static bool IsBacktoMenuCalled;
        /// <summary>Leaves the player's input out of Engine.TriggerState for one update.</summary>
        public static bool LockTriggerStateOnce;
        /// <summary>The storage container of the game data (set by HighScores).</summary>
        public static StorageContainer container;

        public LevelManagerState levelManagerState = LevelManagerState.MainMenu;
        public MenuSystem MenuSystem;
        public LMGameTheme GameThemeReturn;
        /// <summary>Menu input is ignored while true.</summary>
        public bool blockMenuUpdate;
        /// <summary>Start opens the pause menu during play only while true.</summary>
        public bool isPauseingEnabled;
        public bool levelCompletionFlag;
        public bool levelCompletionHalfFlag;

        List<Level> levels = new List<Level>();
        StorageDevice storageDevice;
        IAsyncResult storageResult;
        Texture2D pixel;
        #endregion

        public LevelManager(Game game)
        {
            Engine.levelManager = this;
        }

        public void AddLevel(Level level)
        {
            levels.Add(level);
        }

        public void AddMenuSystem(ref Texture2D background)
        {
            MenuSystem = new MenuSystem(this, background);
        }

        #region Update
        /// <summary>
        /// Called by Engine.Update once a frame, after the input devices are read.
        /// </summary>
        internal void Update()
        {
            // While the exit dialog is up it takes all input. A sends SelectButton through
            // TriggerState, and B, Escape or Back close the dialog. The early return keeps the
            // menus and the game from seeing the same press this frame.
            if (confirmExit)
            {
                if (Engine.WasPressed(Buttons.A, Keys.Enter))
                    Engine.TriggerState = TriggerStates.SelectButton;
                else if (Engine.WasPressed(Buttons.B, Keys.Escape) || Engine.WasPressed(Buttons.Back, Keys.Back))
                    confirmExit = false;
                return;
            }

            switch (levelManagerState)
            {
                case LevelManagerState.MainMenu:
                    // A level starts only once the game reports Loading and the mode screen has
                    // set MODESELECTED. Until then the menus update, unless blockMenuUpdate holds
                    // them.
                    if (Engine.StateOfGame == StateOfGame.Loading && MenuSystem.MenuState == MenuState.MODESELECTED)
                        StartLevel();
                    else if (!blockMenuUpdate && MenuSystem != null)
                        MenuSystem.Update();
                    break;

                case LevelManagerState.InLevel:
                    // This needs at least one added level. StartLevel sets Initialized, and play
                    // begins on the first update after the game clears it.
                    if (Engine.StateOfGame == StateOfGame.Powerup && !levels[0].Initialized)
                        Engine.StateOfGame = StateOfGame.PLAY;
                    else if (Engine.StateOfGame == StateOfGame.PLAY && isPauseingEnabled && !Engine.IsPaused &&
                        (Engine.TriggerState == TriggerStates.PauseGame || Engine.WasPressed(Buttons.Start, Keys.Escape)))
                        Pause();
                    break;

                // This state lasts a single update before handing back to the main menu. Scores
                // are saved only outside trial mode.
                case LevelManagerState.AfterLevelComplete:
                    // the last level is done (MenuState.YesorNoSaveContinue): keep the scores, back to the menus
                    if (MenuSystem.MenuState == MenuState.YesorNoSaveContinue && !Guide.IsTrialMode)
                        SaveHighScores();
                    levels[0][1].Visible = false;
                    levelCompletionFlag = false;
                    MenuSystem.MenuState = MenuState.MAIN;
                    levelManagerState = LevelManagerState.MainMenu;
                    break;
            }
        }

        /// <summary>
        /// Hands the first level to the game: its play screen visible, Initialized, StateOfGame Powerup.
        /// The game loads its assets, clears Initialized, and play begins (StateOfGame PLAY).
        /// </summary>
        void StartLevel()
        {
            // Initialized is set before StateOfGame moves to Powerup, so the InLevel branch does
            // not switch to PLAY until the game has loaded and cleared it.
            levels[0][1].Visible = true;
            levels[0].Initialized = true;
            // Cleared so that a threshold reached in an earlier run does not carry into this one.
            levels[0].LevelThresholdReached = false;
            Engine.IsPaused = false;
            Engine.StateOfGame = StateOfGame.Powerup;
            levelManagerState = LevelManagerState.InLevel;
        }

        /// <summary>
        /// Opens the pause menu over the game.
        /// </summary>
        void Pause()
        {
            Engine.IsPaused = true;
            // RESUME together with the MainMenu state sends input to the pause menu. Resume undoes
            // all three changes.
            Engine.StateOfGame = StateOfGame.RESUME;
            levelManagerState = LevelManagerState.MainMenu;
            MenuSystem.ShowFirst(MenuSystem.PauseScreen);
        }

        /// <summary>
        /// Closes the pause menu: back to play.
        /// </summary>
        internal void Resume()
        {
            Engine.IsPaused = false;
            Engine.StateOfGame = StateOfGame.PLAY;
            levelManagerState = LevelManagerState.InLevel;
        }

        /// <summary>
        /// Leaves the game for the start screen: the level is hidden and the game, seeing
        /// StateOfGame.BackToMenu, resets itself (BackToMenuReset) and goes on with Powerup.
        /// </summary>
        public void BacktoMenuResetConditions()
        {
            // Hides the play screen of every level, not only the first one that StartLevel shows.
            foreach (Level level in levels)
                level[1].Visible = false;
            IsBacktoMenuCalled = true;
            Engine.IsPaused = false;
            Engine.StateOfGame = StateOfGame.BackToMenu;
            levelManagerState = LevelManagerState.MainMenu;
            MenuSystem.MenuState = MenuState.MAIN;
            MenuSystem.ShowFirst(MenuSystem.StartScreen);
        }
        #endregion

        #region Storage
        /// <summary>
        /// Asks once for a storage device; when it is chosen, loads (or creates) the high scores
        /// from it and sets decisionState to yes. Called each frame until then.
        /// </summary>
        public void AskForStorage()
        {
            if (decisionState == DecisionState.yes)
                return;
            // The selector opens only once per LevelManager. The pending result is kept and polled
            // on later calls until it completes.
            if (storageResult == null)
                storageResult = StorageDevice.BeginShowSelector(Engine.GamePadDevice.PlayerIndex, null, null);
            if (storageResult.IsCompleted)
            {
                storageDevice = StorageDevice.EndShowSelector(storageResult);
                new HighScores(10, storageDevice);
                // decisionState is static, so once it is yes every LevelManager stops asking.
                decisionState = DecisionState.yes;
            }
        }

        /// <summary>
        /// Writes the high scores to the storage device.
        /// </summary>
        public void SaveHighScores()
        {
            if (storageDevice != null)
                HighScores.SaveHighScores(storageDevice);
        }
        #endregion

        /// <summary>
        /// Draws the "Exit game?" dialog while it is shown (inside the game's SpriteBatch.Begin/End).
        /// </summary>
        public void Draw()
        {
            if (!confirmExit)
                return;
            if (pixel == null)
            {
                // Made once, on the first frame the dialog shows. Any tint recolours this 1x1
                // white texture, and Black * 0.85f gives a box at 85% opacity.
                pixel = new Texture2D(Engine.GraphicsDevice, 1, 1);
                pixel.SetData(new Color[] { Color.White });
            }
            SpriteBatch spriteBatch = Engine.SpriteBatch;
            // Uses the font of the first menu screen, so at least one screen must exist.
            SpriteFont font = MenuSystem.MenuScreens[0].font;
            Rectangle safeArea = Engine.SafeArea;
            // A 440x160 box centred on the safe area. With a centre of (640, 360) it spans (420,
            // 280) to (860, 440).
            Rectangle box = new Rectangle(safeArea.Center.X - 220, safeArea.Center.Y - 80, 440, 160);
            spriteBatch.Draw(pixel, box, Color.Black * 0.85f);
            const string question = "Exit game?";
            spriteBatch.DrawString(font, question, new Vector2(box.Center.X - font.MeasureString(question).X / 2, box.Top + 20), Color.White);
            // The bottom of the hint line sits 30 px above the bottom edge of the box. Both lines
            // are centred by half their measured width.
            spriteBatch.DrawString(font, "(A) Yes      (B) No", new Vector2(box.Center.X - font.MeasureString("(A) Yes      (B) No").X / 2, box.Bottom - 30 - font.LineSpacing), Color.White);
        }
    }
}
