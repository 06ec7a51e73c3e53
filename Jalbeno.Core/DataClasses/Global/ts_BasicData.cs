namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The kinds of master data the basic cache holds.
    /// </summary>
    public enum ts_BasicData
    {
        PaymentStatustype,
        OrderApprovalStatus,
        // the approval status of orders
        OrderStatus = OrderApprovalStatus,
        CashFundOwnerFields = 3,
        PersonAdditionalDataType,
        OwnerGroup
    }
}
