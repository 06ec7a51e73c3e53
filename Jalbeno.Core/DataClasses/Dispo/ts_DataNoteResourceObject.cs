namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A copy of a score in the library.
    /// </summary>
    public class ts_DataNoteResourceObject : ts_DataResourceObject
    {
    }
}
