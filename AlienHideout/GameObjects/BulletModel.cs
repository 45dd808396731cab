namespace GameTemplateUpdated
{
    /// <summary>
    /// A bullet model of the player.
    /// </summary>
    public class BulletModel : SunburnObject
    {
    }
}
