/*
 * Loads orders into a list, narrowed to the filter's approval statuses when the filter lists any.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataOrder_C : List<ts_DataOrder>
    {
        /// <summary>
        /// The orders that match the filter.
        /// </summary>
        public ts_DataOrder_C(TsDBA db, OrderFilter filter) : base(Load(db, filter))
        {
        }

        private static List<ts_DataOrder> Load(TsDBA db, OrderFilter filter)
        {
            // A null filter or a null status list loads without a condition; an empty but non-null
            // list takes the filtered path, where any() over an empty array matches no row.
            if (filter?.OrderApprovalStatus == null)
                return ts_DataObject.Load<ts_DataOrder>(db);
            return ts_DataObject.Load<ts_DataOrder>(db, "orderapprovalstatusid = any(@p0)", filter.OrderApprovalStatus.Select(s => s.OrderApprovalStatusId).ToArray());
        }
    }
}
