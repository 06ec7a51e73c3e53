namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// Whether periods that only touch at a boundary count as overlapping.
    /// </summary>
    public enum PeriodComparisonType
    {
        ExcludeBoundaries,
        IncludeBoundaries
    }
}
