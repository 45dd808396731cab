using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using YEngine;

namespace GameTemplateUpdated
{
    /// <summary>
    /// A weapon of the player: its model, its bullets, its firing settings and its shop data.
    /// </summary>
    public class Gun : SunburnObject
    {
        #region FIRING
        public List<Bullet> lstbullet = new List<Bullet>();
        public CheckTime timer = new CheckTime();
        public bool isAutomatic;
        public bool isfired;
        /// <summary>
        /// The per-frame step of this gun's bullets. Alien also uses it as the length of the
        /// stretch a bullet covered in a frame.
        /// </summary>
        public float bulletSpeed;
        public float fireInterVal;
        public string soundName;
        /// <summary>
        /// Counted down per shot and never below 0. The pistol, matched by Name, fires without it.
        /// </summary>
        public int totalbullets;
        #endregion

        #region SHOP
        public string Name;
        public string WeaponName;
        public string Info;
        public int GunIndex;
        public int GunPrice;
        public int AmmunoPrice;
        public int noOfAmmunoBox;
        public bool IsBought;
        public bool isSelected;
        public Vector2 pos;
        public Texture2D texture;
        public Texture2D armTexture;
        public Texture2D armtab;
        public Texture2D currentGunTex;
        public Texture2D tabTexture;
        public Texture2D ammunoTex;

        /// <summary>
        /// Rounds in one box of ammunition, by GunIndex: pistol (endless), UGI, machine gun, laser gun, missile launcher.
        /// </summary>
        static readonly int[] roundsPerBox = { 0, 0, 30, 60, 40, 10 };

        /// <summary>
        /// GunIndex 0, 1 or out of range gives 0.
        /// </summary>
        public int noOfRoundsPerBox
        {
            get { return GunIndex > 0 && GunIndex < roundsPerBox.Length ? roundsPerBox[GunIndex] : 0; }
        }
        #endregion
    }
}
