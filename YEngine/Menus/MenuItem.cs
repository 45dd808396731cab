#region Using Directives
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace YEngine
{
    /// <summary>
    /// One entry of a menu screen: a texture (or its text) at a position, the screen it leads to,
    /// and the MenuState / StateOfGame that choosing it applies. May carry a combo (ON/OFF, volume meter).
    /// </summary>
    public class MenuItem
    {
        #region Fields
        public string text;
        public MenuScreen target;
        public MenuState menuState;
        /// <summary>The state of the game this item sets, if any.</summary>
        public StateOfGame? gameState;
        public Texture2D texture;
        public Texture2D lockTex;
        /// <summary>
        /// The item's centre on screen. MenuScreen sets it when the item is added.
        /// </summary>
        public Vector2 position;
        public bool isLocked;
        public MenuComboItem ComboItem;
        #endregion

        public MenuItem(string text, MenuScreen target, MenuState menuState, StateOfGame? gameState)
        {
            this.text = text;
            this.target = target;
            this.menuState = menuState;
            this.gameState = gameState;
        }

        /// <summary>
        /// Gives this item a combo whose choices are drawn beside it.
        /// </summary>
        public void AddComboItems()
        {
            // Replaces any combo already set and drops its choices.
            ComboItem = new MenuComboItem();
        }
    }

    /// <summary>
    /// The choices of a combo item: two or more switch between them (ON/OFF);
    /// a single one is a meter, drawn filled over backTexture.
    /// </summary>
    public class MenuComboItem
    {
        #region Fields
        public List<MenuItem> ComboItems = new List<MenuItem>();
        public Texture2D backTexture;
        public int horizontalOffset;
        public int verticalOffset;
        /// <summary>
        /// Index of the ON/OFF choice shown. A meter ignores it.
        /// </summary>
        public int selectedIndex;
        #endregion

        public void AddMenuItem(string text, MenuScreen target)
        {
            // Choices carry no state of their own. UpDateWithMenu reads only their text, compared
            // with "ON".
            ComboItems.Add(new MenuItem(text, target, MenuState.None, null));
        }
    }
}
