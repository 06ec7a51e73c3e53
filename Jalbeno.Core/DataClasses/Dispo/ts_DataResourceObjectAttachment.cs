namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The record of a file attached to a copy.
    /// </summary>
    [Table("ts_resourceobjectattachment", "resourceobjectattachmentid")]
    public class ts_DataResourceObjectAttachment : ts_DataClass
    {
        public int ResourceObjectAttachmentId { get; set; }
        public int ResourceObjectId { get; set; }
        public string Path { get; set; }
    }
}
