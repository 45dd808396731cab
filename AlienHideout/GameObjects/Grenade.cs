using Microsoft.Xna.Framework;
using YEngine;

namespace GameTemplateUpdated
{
    /// <summary>
    /// A hand grenade thrown by the player; it blasts when ChkGrenadeTimeUp runs out.
    /// </summary>
    public class Grenade : SunburnObject
    {
        public BulletModelState state;
        /// <summary>
        /// ThrowGrenade blasts the grenade once CheckTimeCounter(1) on this timer returns true.
        /// </summary>
        public CheckTime ChkGrenadeTimeUp;
        public Vector3 directionToMove;
        public bool IsPlanted;
    }
}
