namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Base of the master data classes kept in the caches, so that one row is one instance.
    /// </summary>
    public abstract class ts_DataClass : ts_DataObject
    {
    }
}
