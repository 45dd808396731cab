using Microsoft.Xna.Framework.Graphics;
using YEngine;

namespace GameTemplateUpdated
{
    /// <summary>
    /// The health box that shows up when the player's health is low.
    /// </summary>
    public class HealthyBox : SunburnObject
    {
        public CheckTime ChkHBTimeUpAgain;
        public CheckTime ChkHealthBoxTimeUp;
        public Texture2D healthboxTexture;
        public bool IsAlive;
    }
}
