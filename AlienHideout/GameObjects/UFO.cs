using System.Collections.Generic;
using Microsoft.Xna.Framework;
using YEngine;

namespace GameTemplateUpdated
{
    /// <summary>
    /// An alien flying saucer: flies at the player, fires its bullets and can turn invisible (stealth mode).
    /// SceneEnv moves it and fires its bullets; Player's bullets burn it.
    /// </summary>
    public class UFO : SunburnObject
    {
        #region FIRING
        /// <summary>
        /// Each saucer owns its bullet list from construction, so the list starts empty rather than
        /// null.
        /// </summary>
        public List<Bullet> lstbullet = new List<Bullet>();
        public CheckTime timer = new CheckTime();
        public bool isAutomatic;
        public bool isfired;
        public float fireInterVal;
        #endregion

        #region STATE
        /// <summary>
        /// Every saucer starts at 80 health, and the flags below start false.
        /// </summary>
        public int Health = 80;
        public Vector3 originalPosition;
        public float Ypos;
        public float upperHeightLimit;
        public bool Oscon;
        public bool IsAttack;
        public bool IsBorn;
        public bool IsCounted;
        public bool IsDead;
        public bool IsInStealth;
        public bool IsUFOBurned;
        public bool CanDoStealth;
        public bool isVisible;
        #endregion
    }
}
