namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// How the performance budget report groups its rows; Month groups by the month of the date.
    /// </summary>
    public enum BudgetGroupBy
    {
        Month,
        Production,
        ProductionOrderByTitle,
        Stage,
        Price,
        ProductionMainGenreSort,
        ProductionGenreSort
    }
}
