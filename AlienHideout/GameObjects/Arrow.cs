namespace GameTemplateUpdated
{
    /// <summary>
    /// An arrow on the ground that shows the player the way.
    /// </summary>
    public class Arrow : SunburnObject
    {
    }
}
