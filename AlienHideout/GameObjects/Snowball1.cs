namespace GameTemplateUpdated
{
    /// <summary>
    /// A snowball of the first kind lying in the scene.
    /// </summary>
    public class Snowball1 : SunburnObject
    {
    }
}
