using Jalbeno.DataClasses.Budget;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// For an order type: the additional data fields of the cash fund owner and of the supplier to export.
    /// </summary>
    public class OrderSupplementaryDataSetting
    {
        public OrderType OrderType { get; set; }

        public string OrderCashFundOwnerSupplementaryDataField { get; set; }

        public string OrderSupplierSupplementaryDataField { get; set; }
    }
}
