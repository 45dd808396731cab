namespace GameTemplateUpdated
{
    /// <summary>
    /// State of a thrown object (grenade). None and Ideal are the same state: ready to be thrown.
    /// </summary>
    public enum BulletModelState
    {
        None = 0,
        /// <summary>
        /// An alias, not a new state: Ideal == None is true.
        /// </summary>
        Ideal = None,
        Moving
    }
}
