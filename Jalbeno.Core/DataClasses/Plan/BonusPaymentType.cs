namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// Kind of a workforce bonus payment; FixAmount is the fixed payment under another name.
    /// </summary>
    public enum BonusPaymentType
    {
        Holiday,
        Sunday,
        Night,
        Fix,
        FixAmount = Fix
    }
}
