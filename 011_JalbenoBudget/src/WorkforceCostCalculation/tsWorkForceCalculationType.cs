namespace Jalbeno.Budget.WorkforceCostCalculation
{
    /// <summary>
    /// The parts of a workforce's costs for a performance.
    /// </summary>
    public enum tsWorkForceCalculationType
    {
        Full,
        Break,
        Bonus,
        Fix,
        Total
    }
}
