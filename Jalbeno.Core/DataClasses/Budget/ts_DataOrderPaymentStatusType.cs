namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// A payment status of orders; its export code names it in imported and exported files.
    /// </summary>
    [Table("ts_orderpaymentstatustype", "orderpaymentstatustypeid")]
    public class ts_DataOrderPaymentStatusType : ts_DataObject
    {
        public int OrderPaymentStatusTypeId { get; set; }

        public string Name { get; set; }

        public string ExportCode { get; set; }

        public override string ToString() => Name;
    }
}
