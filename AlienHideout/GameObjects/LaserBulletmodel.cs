using Microsoft.Xna.Framework;

namespace GameTemplateUpdated
{
    /// <summary>
    /// The beam of the laser gun, drawn along laserRay while active.
    /// </summary>
    public class LaserBulletmodel : SunburnObject
    {
        public Ray laserRay;
        /// <summary>
        /// HandleInput clears this when the trigger is released. While it is false,
        /// FireONLaserBullets keeps the beam hidden at the gun.
        /// </summary>
        public bool isActiveforLaser;
    }
}
