namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// One piece (copy) of a resource.
    /// </summary>
    [Table("ts_resourceobject", "resourceobjectid")]
    public class ts_DataResourceObject : ts_DataObject
    {
        public int ResourceObjectId { get; set; }
    }
}
