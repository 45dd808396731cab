namespace AlienHideout
{
    /// <summary>
    /// Avatar animations, valued as their index in SceneEnv.animations (the order TemplateGame loads them in).
    /// </summary>
    public enum AnimationType
    {
        /// <summary>
        /// The values are list indexes, so changing them breaks the animation lookup.
        /// </summary>
        GunIdle = 9,
        GunRun = 10,
        GunWalk = 12,
        MissileAttack = 13,
        GunSkie = 15
    }
}
