using Microsoft.Xna.Framework.Graphics;
using YEngine;

namespace GameTemplateUpdated
{
    /// <summary>
    /// The box of grenades that shows up on the ground from time to time.
    /// </summary>
    public class GrenadeBox : SunburnObject
    {
        /// <summary>
        /// Player uses ChkGrenadeBoxShowTime with 30 to show the box and ChkGBtimeIsUp with 20 to
        /// hide it.
        /// </summary>
        public CheckTime ChkGBtimeIsUp;
        public CheckTime ChkGrenadeBoxShowTime;
        public Texture2D grenadeBoxTexture;
        public bool IsAlive;
        public bool IsPickedUp;
    }
}
