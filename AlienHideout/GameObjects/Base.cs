namespace GameTemplateUpdated
{
    /// <summary>
    /// An alien base.
    /// </summary>
    public class Base : SunburnObject
    {
    }
}
