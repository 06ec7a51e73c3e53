namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The kinds of master data the basic cache holds.
    /// </summary>
    public enum ts_BasicData
    {
        PaymentStatustype,
        OrderStatus,
        OrderApprovalStatus,
        CashFundOwnerFields,
        PersonAdditionalDataType,
        OwnerGroup
    }
}
