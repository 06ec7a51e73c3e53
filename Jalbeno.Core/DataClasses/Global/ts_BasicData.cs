namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The kinds of master data that the basic cache holds.
    /// </summary>
    public enum ts_BasicData
    {
        DailySchedule = 1,
        PaymentStatustype = 100,
        OrderApprovalStatus = 101,
        // the approval status of orders
        OrderStatus = OrderApprovalStatus,
        CashFundOwnerFields = 102,
        PersonAdditionalDataType = 103,
        OwnerGroup = 104
    }
}
