namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The kinds of master data that the basic cache holds.
    /// </summary>
    public enum ts_BasicData
    {
        DailySchedule = 1,
        Season = 2,
        Templates = 3,
        TravelStepTemplate = 4,
        PersAttachCategory_C,
        NoteResource,
        DamageCondition,
        NoteResourceObjectConditions,
        ResourceObjectCondition,
        PaymentStatustype = 100,
        OrderApprovalStatus = 101,
        // the approval status of orders
        OrderStatus = OrderApprovalStatus,
        CashFundOwnerFields = 102,
        PersonAdditionalDataType = 103,
        OwnerGroup = 104,
        ProductionCost = 105,
        MediaOwnerGroup = 106,
        d_Arbeitsbereich,
        d_AZTypen,
        d_DienstplanArt,
        TimeAccount,
        ts_DataStatusTyp
    }
}
