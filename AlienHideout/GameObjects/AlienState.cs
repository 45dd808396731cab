namespace GameTemplateUpdated
{
    /// <summary>
    /// State of an alien: None (waiting to enter the scene), Walk (towards the player),
    /// Attack (throwing fireballs), Dead.
    /// </summary>
    public enum AlienState
    {
        /// <summary>
        /// The field's start value: a new Alien waits here until Update lets it enter.
        /// </summary>
        None,
        Walk,
        Attack,
        Dead
    }
}
