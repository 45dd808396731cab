namespace GameTemplateUpdated
{
    /// <summary>
    /// A snowball of the second kind lying in the scene.
    /// </summary>
    public class Snowball2 : SunburnObject
    {
    }
}
