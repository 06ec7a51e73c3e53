namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A production (a staged work) whose activities and roles are planned.
    /// </summary>
    [Table("production", "productionid")]
    public class ts_DataProduction : ts_DataObject
    {
        public int ProductionId { get; set; }
        public string Title { get; set; }

        public override bool Equals(object obj) => obj is ts_DataProduction other && other.ProductionId == ProductionId;

        public override int GetHashCode() => ProductionId;

        public override string ToString() => Title;
    }
}
