namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// An order.
    /// </summary>
    [Table("ts_order", "orderid")]
    public class ts_DataOrder : ts_DataObject
    {
        public int OrderId { get; set; }
    }
}
