#region Using Directives
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace YEngine
{
    /// <summary>
    /// Keeps the game's fonts by name; the font given to the constructor is "Default".
    /// </summary>
    public class FontManager
    {
        #region Fields
        Dictionary<string, SpriteFont> fonts = new Dictionary<string, SpriteFont>();
        #endregion

        public FontManager(ref SpriteFont font)
        {
            // Indexer assignment replaces an existing entry, so Add with "Default" replaces this
            // font.
            fonts["Default"] = font;
        }

        public void Add(string name, ref SpriteFont font)
        {
            fonts[name] = font;
        }
    }
}
