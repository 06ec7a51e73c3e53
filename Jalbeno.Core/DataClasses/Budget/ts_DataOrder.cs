/*
 * An order row of ts_order with its amounts and optional links by id. CostCenter loads the cost
 * center by its id on each read. PaymentStatus looks its type up in the basic cache and, when set,
 * writes back only the id.
 */
using System;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Budget
{
    /// <summary>
    /// An order (purchase, cash fund or travel expense) with its approval and payment status.
    /// </summary>
    [Table("ts_order", "orderid")]
    public class ts_DataOrder : ts_DataObject
    {
        public int OrderId { get; set; }

        public string OrderNumber { get; set; }

        public string Subject { get; set; }

        public OrderType OrderType { get; set; }

        public DateTime? OrderDate { get; set; }

        public double Amount { get; set; }

        public double PayedAmount { get; set; }

        public int? BudgetId { get; set; }

        public int? OrderApprovalStatusId { get; set; }

        public int? PaymentStatusTypeId { get; set; }

        public int? CostCenterId { get; set; }

        public ts_DataCostCenter CostCenter => CostCenterId.HasValue ? Load<ts_DataCostCenter>(null, "costcenterid = @p0", CostCenterId.Value).FirstOrDefault() : null;

        /// <summary>
        /// The payment status from the basic cache by PaymentStatusTypeId.
        /// </summary>
        public ts_DataOrderPaymentStatusType PaymentStatus
        {
            get
            {
                // A null id gives null without touching the cache; an id that is not in the cached
                // list also gives null.
                return PaymentStatusTypeId == null
                    ? null
                    : ts_evt.BasicCache.GetData_C<ts_DataOrderPaymentStatusType_C>(ts_BasicData.PaymentStatustype).FirstOrDefault(s => s.OrderPaymentStatusTypeId == PaymentStatusTypeId);
            }
            // Setting null clears PaymentStatusTypeId; only the id is stored, so the getter finds
            // the object in the cache again.
            set { PaymentStatusTypeId = value?.OrderPaymentStatusTypeId; }
        }

        public override string ToString() => OrderNumber;
    }
}
