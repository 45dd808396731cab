/*
 * Defines the menu-choice and window-state codes and the menu screen, which lays its items out in
 * a vertical column, changes combo settings and draws itself. Items get their position once, when
 * they are added. Combo items either switch between their choices or move a volume meter, and that
 * change goes straight to MediaPlayer, SoundEffect or Engine.InvertY. The switch and volume for
 * effect sounds are static, so every screen reads and writes the same values. Draw depends on the
 * game having already begun Engine.SpriteBatch.
 */
#region Using Directives
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
#endregion

namespace YEngine
{
    /// <summary>
    /// What choosing a menu item means (set on the MenuSystem when the item is chosen).
    /// </summary>
    public enum MenuState
    {
        /// <summary>
        /// None is the default, and MenuSystem.Select copies only a state other than None onto
        /// MenuSystem.MenuState.
        /// </summary>
        None = 0,
        MAIN,
        EXIT,
        PAUSEOPTION,
        MODESELECTED,
        MusicBG,
        MusicBGVolume,
        EffectSound,
        EffectSoundVolume,
        InvertY,
        GoToUnlockGame,
        YesorNoSaveContinue
    }

    /// <summary>
    /// Whether a menu screen is the one shown.
    /// </summary>
    public enum WindowState
    {
        Inactive = 0,
        Active
    }

    /// <summary>
    /// One screen of the menu system: background, title, a list of items (or, for a static page,
    /// a body text) and the select / back hints.
    /// </summary>
    public class MenuScreen
    {
        /// <summary>How an item is acted on: moved left or right, or chosen.</summary>
        public enum Selection
        {
            Left,
            Right,
            Completed
        }

        #region Fields
        internal SpriteFont font;
        internal string title;
        internal bool showSelectButton;
        internal bool showBackButton;
        internal string selectText;
        internal Color textColor;
        internal Texture2D background;
        /// <summary>
        /// A static page shows BodyText instead of items, and MenuSystem.Update handles select and
        /// back on it differently.
        /// </summary>
        public readonly bool isStaticPage;

        public Color BaseColor;
        public Color SelectedColor = Color.White;
        public List<MenuItem> itemList = new List<MenuItem>();
        public MenuScreen NextScreen;
        public MenuScreen PreviousScreen;
        public WindowState windowState = WindowState.Inactive;
        public string BodyText = string.Empty;
        public float ScaleFont = 1f;
        /// <summary>
        /// This index points into itemList; WakeUp sets it back to 0 when it is out of range.
        /// </summary>
        public int selectedItem;
        /// <summary>
        /// These layout values are read only when an item is added, so changing them later leaves
        /// existing items where they are.
        /// </summary>
        public int horizontalPosition = 130;
        public int verticalPosition = 200;
        public int horiZontalOffsetValue;
        public int verticalOffsetValue = 40;

        /// <summary>Effect sounds switch and volume, kept while the sounds are switched off.</summary>
        static bool effectsOn = true;
        static float effectVolume = 1f;
        #endregion

        public MenuScreen(SpriteFont font, string title, bool showSelectButton, bool showBackButton, string selectText,
            Color color, Texture2D background, bool isStaticPage)
        {
            this.font = font;
            this.title = title;
            this.showSelectButton = showSelectButton;
            this.showBackButton = showBackButton;
            this.selectText = selectText;
            this.textColor = color;
            this.background = background;
            this.isStaticPage = isStaticPage;
            BaseColor = color;
        }

        #region Items
        public void AddMenuItem(string text, MenuScreen target)
        {
            AddMenuItem(text, target, MenuState.None);
        }

        public void AddMenuItem(string text, MenuScreen target, MenuState state)
        {
            Add(new MenuItem(text, target, state, null));
        }

        public void AddMenuItem(string text, MenuScreen target, MenuState state, StateOfGame gameState)
        {
            Add(new MenuItem(text, target, state, gameState));
        }

        void Add(MenuItem item)
        {
            // The slot comes from the count before the item is added: with the defaults, the first
            // item's centre is at y 200 and the second at 240.
            item.position = new Vector2(horizontalPosition, verticalPosition + itemList.Count * verticalOffsetValue);
            itemList.Add(item);
        }
        #endregion

        /// <summary>
        /// Makes this the screen shown.
        /// </summary>
        public void WakeUp()
        {
            windowState = WindowState.Active;
            // This covers the case where items were removed while the screen was hidden.
            if (selectedItem >= itemList.Count)
                selectedItem = 0;
        }

        /// <summary>
        /// Acts on a combo item: switches ON/OFF choices (any selection) or moves a volume meter
        /// (Left/Right), and applies the setting the item names.
        /// </summary>
        public void UpDateWithMenu(MenuItem item, Selection selection)
        {
            MenuComboItem combo = item.ComboItem;
            if (combo == null || combo.ComboItems.Count == 0)
                return;

            if (combo.ComboItems.Count == 1)
            {
                // Left gives -0.1, Right +0.1 and Completed 0, so choosing a meter item leaves its
                // value unchanged; for example, 0.95 moved Right is clamped to 1.
                float step = selection == Selection.Left ? -0.1f : selection == Selection.Right ? 0.1f : 0f;
                if (item.menuState == MenuState.MusicBGVolume)
                    MediaPlayer.Volume = MathHelper.Clamp(MediaPlayer.Volume + step, 0f, 1f);
                else if (item.menuState == MenuState.EffectSoundVolume)
                {
                    effectVolume = MathHelper.Clamp(effectVolume + step, 0f, 1f);
                    // While effects are switched off, only the stored volume changes and the
                    // master volume stays at 0 until they are switched back on.
                    if (effectsOn)
                        SoundEffect.MasterVolume = effectVolume;
                }
                return;
            }

            int count = combo.ComboItems.Count;
            // Adding count-1 is a step back that never goes negative: with two choices, index 0
            // moved Left becomes (0+1)%2 = 1. Right and Completed both step forward, so with two
            // choices every action toggles.
            combo.selectedIndex = (combo.selectedIndex + (selection == Selection.Left ? count - 1 : 1)) % count;
            // A choice counts as on only when its text is exactly "ON"; any other text counts as
            // off.
            bool on = combo.ComboItems[combo.selectedIndex].text == "ON";
            switch (item.menuState)
            {
                case MenuState.MusicBG:
                    if (!on)
                        MediaPlayer.Stop();
                    else if (Engine.GameSound != null && Engine.GameSound.mBackgroundMusic != null)
                        MediaPlayer.Play(Engine.GameSound.mBackgroundMusic);
                    break;
                case MenuState.EffectSound:
                    effectsOn = on;
                    // Switching on restores the stored volume instead of full volume.
                    SoundEffect.MasterVolume = on ? effectVolume : 0f;
                    break;
                case MenuState.InvertY:
                    Engine.InvertY = on;
                    break;
            }
        }

        #region Draw
        /// <summary>
        /// Draws the screen into the sprite batch the game has begun.
        /// </summary>
        internal void Draw()
        {
            // Drawing happens inside a SpriteBatch the caller has already begun.
            SpriteBatch spriteBatch = Engine.SpriteBatch;
            Viewport viewport = Engine.GraphicsDevice.Viewport;
            Rectangle safeArea = Engine.SafeArea;

            if (background != null)
                spriteBatch.Draw(background, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.White);
            if (!string.IsNullOrEmpty(title))
                spriteBatch.DrawString(font, title, new Vector2(safeArea.Center.X - font.MeasureString(title).X / 2, verticalPosition - 80), textColor);
            if (!string.IsNullOrEmpty(BodyText))
                spriteBatch.DrawString(font, BodyText, new Vector2(horizontalPosition, verticalPosition), BaseColor, 0f, Vector2.Zero, ScaleFont, SpriteEffects.None, 0f);

            for (int i = 0; i < itemList.Count; i++)
                DrawItem(spriteBatch, itemList[i], i == selectedItem ? SelectedColor : BaseColor);
        }

        void DrawItem(SpriteBatch spriteBatch, MenuItem item, Color tint)
        {
            // An item's position is its centre: half the texture size, or half the measured text
            // size, is subtracted to find the top-left corner.
            Vector2 half = item.texture != null ? new Vector2(item.texture.Width, item.texture.Height) / 2 : font.MeasureString(item.text) / 2;
            if (item.texture != null)
                spriteBatch.Draw(item.texture, item.position - half, tint);
            else
                spriteBatch.DrawString(font, item.text, item.position - half, tint);
            // The lock icon is centred on the same point, over the item.
            if (item.isLocked && item.lockTex != null)
                spriteBatch.Draw(item.lockTex, item.position - new Vector2(item.lockTex.Width, item.lockTex.Height) / 2, Color.White);

            MenuComboItem combo = item.ComboItem;
            if (combo == null || combo.ComboItems.Count == 0)
                return;
            // The combo starts past the item's right edge plus horizontalOffset, with its top at
            // the item's top plus verticalOffset.
            Vector2 at = item.position + new Vector2(half.X + combo.horizontalOffset, combo.verticalOffset - half.Y);
            // A meter has a single entry, so its selectedIndex is ignored.
            MenuItem choice = combo.ComboItems[combo.ComboItems.Count == 1 ? 0 : combo.selectedIndex];
            if (combo.ComboItems.Count == 1)
            {
                // Any meter not tied to music shows the effect volume.
                float fill = item.menuState == MenuState.MusicBGVolume ? MediaPlayer.Volume : effectVolume;
                if (combo.backTexture != null)
                    spriteBatch.Draw(combo.backTexture, at, tint);
                if (choice.texture != null)
                    spriteBatch.Draw(choice.texture, at, new Rectangle(0, 0, (int)(choice.texture.Width * fill), choice.texture.Height), tint);
            }
            else if (choice.texture != null)
                spriteBatch.Draw(choice.texture, at, tint);
            else
                spriteBatch.DrawString(font, choice.text, at, tint);
        }
        #endregion
    }
}
