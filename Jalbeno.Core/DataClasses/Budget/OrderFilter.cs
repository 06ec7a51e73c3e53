using System.Collections.Generic;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// Which orders to load; a criterion left null does not restrict.
    /// </summary>
    public class OrderFilter
    {
        public static OrderFilter EmptyFilter => new OrderFilter();

        public IList<ts_DataOrderApprovalStatus> OrderApprovalStatus { get; set; }
    }
}
