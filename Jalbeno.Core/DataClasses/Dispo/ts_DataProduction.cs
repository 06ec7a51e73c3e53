namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A production.
    /// </summary>
    [Table("ts_production", "productionid")]
    public class ts_DataProduction : ts_DataObject
    {
        public int ProductionId { get; set; }
        public string Title { get; set; }

        public override string ToString() => Title;
    }
}
