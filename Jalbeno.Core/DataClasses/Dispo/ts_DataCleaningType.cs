namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A kind of cleaning; costs are grouped by its grouping mark.
    /// </summary>
    [Table("ts_cleaningtype", "cleaningtypeid")]
    public class ts_DataCleaningType : ts_DataObject
    {
        public int CleaningTypeId { get; set; }
        public string Name { get; set; }
        public string GroupingMark { get; set; }
    }
}
