namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The kinds of performance budget report, each with its default columns.
    /// </summary>
    public enum ReportType
    {
        Costs,
        Profit,
        ProfitByMiddleCase
    }
}
