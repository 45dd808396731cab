using Microsoft.Xna.Framework;

namespace GameTemplateUpdated
{
    /// <summary>
    /// A bullet of a gun or of a UFO: flies along bulletRay while active.
    /// </summary>
    public class Bullet : SunburnObject
    {
        /// <summary>
        /// MoveBullet steps the bullet by Direction times the gun's bulletSpeed each frame. Fire
        /// sets Direction as a unit vector.
        /// </summary>
        public Ray bulletRay;
        public Vector3 startPos;
        public Vector3 endPos;
        public bool isActive;
    }
}
