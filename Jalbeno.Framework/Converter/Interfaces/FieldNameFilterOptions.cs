namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// Which fields of a converter are listed; the default lists all.
    /// </summary>
    public class FieldNameFilterOptions
    {
    }
}
