namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A department's notes on a production, for all seasons (no season) or for one.
    /// </summary>
    [Table("ts_productiondepartment", "productiondepartmentid")]
    public class ts_DataProductionDepartment : ts_DataObject
    {
        public int ProductionDepartmentId { get; set; }
        public int ProductionId { get; set; }
        public int DepartmentId { get; set; }
        public int? SeasonId { get; set; }
        public string Note { get; set; }
        public string Note2 { get; set; }
    }
}
