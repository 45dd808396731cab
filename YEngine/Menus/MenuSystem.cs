/*
 * Runs the menus with a list of screens, the screen currently shown and a stack of screens to go
 * back to. The game calls Update each frame: it reads pad and keyboard presses from Engine, moves
 * the selection, changes combos, and selects items, which can set menu and game states and open a
 * target screen. The start screen and the pause screen have their own handling, and going back
 * from a screen with no history raises the exit confirmation. Draw shows the current screen, the
 * A/B hints and, on the high-score screen, the score table.
 */
#region Using Directives
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace YEngine
{
    /// <summary>
    /// The menus of the game: a list of screens, the one shown (ActiveScreen) and the way back.
    /// Reads the pad (DPad / left stick, A, B, Back, Start) and the keyboard (arrows, Enter, Escape, P).
    /// </summary>
    public class MenuSystem
    {
        #region Fields
        public List<MenuScreen> MenuScreens = new List<MenuScreen>();
        /// <summary>
        /// This is only changed through Show, which keeps just one screen Active at a time.
        /// </summary>
        public MenuScreen ActiveScreen;
        public MenuScreen StartScreen;
        public MenuScreen PauseScreen;
        public MenuScreen HighScoreScreen;
        /// <summary>
        /// Holds the last state other than None from a chosen item.
        /// </summary>
        public MenuState MenuState;
        /// <summary>Sound effect played when the selection moves or an item is chosen.</summary>
        public string SelectionSound;

        LevelManager levelManager;
        Texture2D background;
        Texture2D buttonA;
        Texture2D buttonB;
        /// <summary>The screens to go back to.</summary>
        List<MenuScreen> history = new List<MenuScreen>();
        #endregion

        /// <summary>
        /// Name the high scores are kept under: nobody is signed in, so one name for all.
        /// </summary>
        public string PlayerName
        {
            get { return "Player"; }
        }

        public MenuSystem(LevelManager levelManager, Texture2D background)
        {
            this.levelManager = levelManager;
            this.background = background;
            // The hint textures are loaded once here, so Engine.Content has to be ready before the
            // menu system is built.
            buttonA = Engine.Content.Load<Texture2D>("Content/Buttons/A");
            buttonB = Engine.Content.Load<Texture2D>("Content/Buttons/B");
        }

        public void AddMenuScreen(ref SpriteFont font, string title, bool showSelectButton, bool showBackButton, string selectText, Color color, Texture2D background)
        {
            AddMenuScreen(ref font, title, showSelectButton, showBackButton, selectText, color, background, false);
        }

        public void AddMenuScreen(ref SpriteFont font, string title, bool showSelectButton, bool showBackButton, string selectText, Color color, Texture2D background, bool isStaticPage)
        {
            // Screens are appended in the order they are added, and a screen with no background
            // uses the menu system's own; Update falls back to MenuScreens[0] after the start
            // screen.
            MenuScreens.Add(new MenuScreen(font, title, showSelectButton, showBackButton, selectText, color, background ?? this.background, isStaticPage));
        }

        #region Navigation
        internal void Show(MenuScreen screen)
        {
            // The old screen is made inactive before the new one is woken up.
            if (ActiveScreen != null)
                ActiveScreen.windowState = WindowState.Inactive;
            ActiveScreen = screen;
            screen.WakeUp();
        }

        /// <summary>
        /// Shows a screen from which there is no way back but the exit dialog (start, main and pause screens).
        /// </summary>
        internal void ShowFirst(MenuScreen screen)
        {
            history.Clear();
            // Selection goes back to the top, unlike Show, which keeps the screen's last
            // selection.
            screen.selectedItem = 0;
            Show(screen);
        }

        void GoBack()
        {
            // The checks run in this order: a static page goes back to its PreviousScreen without
            // popping history, the pause screen resumes the game, otherwise history is popped, and
            // with nothing left the exit confirmation is raised.
            if (ActiveScreen.isStaticPage && ActiveScreen.PreviousScreen != null)
                Show(ActiveScreen.PreviousScreen);
            else if (ActiveScreen == PauseScreen)
                levelManager.Resume();
            else if (history.Count > 0)
            {
                MenuScreen previous = history[history.Count - 1];
                history.RemoveAt(history.Count - 1);
                Show(previous);
            }
            else
                LevelManager.confirmExit = true;
        }

        void PlaySelectionSound()
        {
            if (Engine.GameSound != null && !string.IsNullOrEmpty(SelectionSound))
            {
                Engine.GameSound.SoundName = SelectionSound;
                Engine.GameSound.PlaySound();
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Reads the player's input for the screen shown.
        /// </summary>
        internal void Update()
        {
            MenuScreen screen = ActiveScreen;
            if (screen == null)
                return;
            bool select = Engine.WasPressed(Buttons.A, Keys.Enter);
            // Start is not read from a button here; it comes from Engine.TriggerState being
            // PauseGame.
            bool start = Engine.TriggerState == TriggerStates.PauseGame;
            bool back = Engine.WasPressed(Buttons.B, Keys.Escape) || Engine.WasPressed(Buttons.Back, Keys.Back);

            if (screen == StartScreen)
            {
                if (back)
                    LevelManager.confirmExit = true;
                else if (select || start)
                {
                    // Only select sets the StartGamePlay trigger; start just moves on to the next
                    // screen.
                    if (select)
                        Engine.TriggerState = TriggerStates.StartGamePlay;
                    PlaySelectionSound();
                    // This opens the start screen's NextScreen, or the first registered screen,
                    // with history cleared.
                    ShowFirst(screen.NextScreen ?? MenuScreens[0]);
                }
                return;
            }
            // Start counts as back only on the pause screen.
            if (back || (start && screen == PauseScreen))
            {
                GoBack();
                return;
            }
            if (screen.isStaticPage)
            {
                // On a static page, select opens NextScreen when there is one and otherwise acts
                // like back.
                if (select && screen.NextScreen != null)
                    Show(screen.NextScreen);
                else if (select)
                    GoBack();
                return;
            }
            // With no items there is nothing to move or select, and this also avoids taking a
            // modulo by zero below.
            if (screen.itemList.Count == 0)
                return;

            int move = 0;
            if (Engine.WasPressed(Buttons.DPadUp, Keys.Up) || Engine.WasPressed(Buttons.LeftThumbstickUp, Keys.W))
                move = -1;
            else if (Engine.WasPressed(Buttons.DPadDown, Keys.Down) || Engine.WasPressed(Buttons.LeftThumbstickDown, Keys.S))
                move = 1;
            if (move != 0)
            {
                // The selection wraps: with 3 items, moving up from 0 gives (0-1+3)%3 = 2.
                screen.selectedItem = (screen.selectedItem + move + screen.itemList.Count) % screen.itemList.Count;
                PlaySelectionSound();
                // Returning here means a frame that moves the selection does not also select an
                // item.
                return;
            }

            MenuItem item = screen.itemList[screen.selectedItem];
            // Left and right act only on combo items; select is still handled afterwards in the
            // same frame.
            if (item.ComboItem != null)
            {
                if (Engine.WasPressed(Buttons.DPadLeft, Keys.Left) || Engine.WasPressed(Buttons.LeftThumbstickLeft, Keys.A))
                    screen.UpDateWithMenu(item, MenuScreen.Selection.Left);
                else if (Engine.WasPressed(Buttons.DPadRight, Keys.Right) || Engine.WasPressed(Buttons.LeftThumbstickRight, Keys.D))
                    screen.UpDateWithMenu(item, MenuScreen.Selection.Right);
            }
            if (select)
                Select(item);
        }

        /// <summary>
        /// Chooses an item: acts on its combo, or applies its MenuState and StateOfGame and opens its target.
        /// </summary>
        void Select(MenuItem item)
        {
            // A locked item ignores selection and plays no sound.
            if (item.isLocked)
                return;
            PlaySelectionSound();
            if (item.ComboItem != null)
            {
                // For a combo item, choosing it steps a switch forward or leaves a meter
                // unchanged, and it opens no target.
                ActiveScreen.UpDateWithMenu(item, MenuScreen.Selection.Completed);
                return;
            }
            if (item.menuState != MenuState.None)
                MenuState = item.menuState;

            switch (item.menuState)
            {
                case MenuState.GoToUnlockGame:
                    // This returns before any target is opened, so no history is pushed.
                    Guide.ShowMarketplace(Engine.GamePadDevice.PlayerIndex);
                    return;
                case MenuState.EXIT:
                    levelManager.Resume();
                    return;
                case MenuState.MODESELECTED:
                    // Any text other than "Wipeout" picks adventure; break lets the item's game
                    // state and target still apply.
                    levelManager.GameThemeReturn = item.text == "Wipeout" ? LevelManager.LMGameTheme.wipeout : LevelManager.LMGameTheme.adventure;
                    break;
            }

            if (item.gameState.HasValue)
            {
                // MENU chosen in the pause menu: leave the game for the menus
                if (item.gameState.Value == StateOfGame.MENU && Engine.StateOfGame == StateOfGame.RESUME)
                {
                    // This returns before the target, so nothing is pushed onto history.
                    levelManager.BacktoMenuResetConditions();
                    return;
                }
                Engine.StateOfGame = item.gameState.Value;
            }
            // A target that is the current screen is skipped, so the screen never pushes itself
            // onto history.
            if (item.target != null && item.target != ActiveScreen)
            {
                history.Add(ActiveScreen);
                Show(item.target);
            }
        }
        #endregion

        #region Draw
        /// <summary>
        /// Draws the screen shown, its hints and, on the high-score screen, the scores.
        /// Called between the game's SpriteBatch.Begin and End.
        /// </summary>
        public void Draw()
        {
            MenuScreen screen = ActiveScreen;
            if (screen == null)
                return;
            screen.Draw();
            if (screen == HighScoreScreen)
                DrawHighScores(screen);

            SpriteBatch spriteBatch = Engine.SpriteBatch;
            Rectangle safeArea = Engine.SafeArea;
            // Both hints share one row, 50 pixels above the bottom of the safe area, with A on the
            // left and B on the right.
            int y = safeArea.Bottom - 50;
            if (screen.showSelectButton && !string.IsNullOrEmpty(screen.selectText))
            {
                spriteBatch.Draw(buttonA, new Rectangle(safeArea.Left + 20, y, 40, 40), Color.White);
                spriteBatch.DrawString(screen.font, screen.selectText, new Vector2(safeArea.Left + 70, y + 5), screen.textColor);
            }
            if (screen.showBackButton)
            {
                spriteBatch.Draw(buttonB, new Rectangle(safeArea.Right - 160, y, 40, 40), Color.White);
                spriteBatch.DrawString(screen.font, "Back", new Vector2(safeArea.Right - 110, y + 5), screen.textColor);
            }
        }

        /// <summary>
        /// Lists HighScores' data: name, score, level, mode.
        /// </summary>
        void DrawHighScores(MenuScreen screen)
        {
            SpriteBatch spriteBatch = Engine.SpriteBatch;
            Rectangle safeArea = Engine.SafeArea;
            // Columns are fractions of the safe-area width: with a width of 1000 starting at 0,
            // they fall at x 100, 450, 620 and 780.
            float[] columns = { 0.1f, 0.45f, 0.62f, 0.78f };
            float y = screen.verticalPosition - 40;
            string[] header = { "Name", "Score", "Level", "Mode" };
            for (int c = 0; c < 4; c++)
                spriteBatch.DrawString(screen.font, header[c], new Vector2(safeArea.Left + safeArea.Width * columns[c], y), screen.SelectedColor);

            // Without stored data, only the header row is drawn.
            if (!GlobalVariablePool.KeyExists("HighScoreData"))
                return;
            HighScoreData data = (HighScoreData)GlobalVariablePool.GetValue("HighScoreData");
            for (int i = 0; i < data.Count; i++)
            {
                // Entries with no name are skipped and take up no row.
                if (data.PlayerName[i] == null)
                    continue;
                // Each row sits one line spacing plus 4 pixels below the one before.
                y += screen.font.LineSpacing + 4;
                string[] row = { data.PlayerName[i], data.Score[i].ToString(), data.Level[i].ToString(), data.GameThemes[i] ?? string.Empty };
                for (int c = 0; c < 4; c++)
                    spriteBatch.DrawString(screen.font, row[c], new Vector2(safeArea.Left + safeArea.Width * columns[c], y), screen.BaseColor);
            }
        }
        #endregion
    }
}
