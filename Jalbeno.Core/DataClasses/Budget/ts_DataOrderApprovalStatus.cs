namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// An approval status of orders, e.g. approved or exported.
    /// </summary>
    [Table("ts_orderapprovalstatus", "orderapprovalstatusid")]
    public class ts_DataOrderApprovalStatus : ts_DataObject
    {
        public int OrderApprovalStatusId { get; set; }

        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
