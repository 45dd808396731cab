namespace GameTemplateUpdated
{
    /// <summary>
    /// The game modes: Adventure (12 levels with tasks) and Wipeout (20 levels).
    /// </summary>
    public enum GameTheme
    {
        /// <summary>
        /// Chooses between levelUFOsMax and levelUFOsMaxForWO, and whether a revived UFO gets a
        /// random speed.
        /// </summary>
        Adventure,
        Wipeout
    }
}
