namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A resource (e.g. a costume) of a type, with a note.
    /// </summary>
    public class ts_DataResource
    {
        public int ResourceId { get; set; }

        public ts_DataResourceType ResourceType { get; set; }

        public string Note { get; set; }
    }
}
