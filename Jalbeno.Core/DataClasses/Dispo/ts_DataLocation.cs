namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A location (stage, room, store).
    /// </summary>
    [Table("ts_location", "locationid")]
    public class ts_DataLocation : ts_DataObject
    {
        public int LocationId { get; set; }
        public string ShortName { get; set; }

        public override string ToString() => ShortName;
    }
}
