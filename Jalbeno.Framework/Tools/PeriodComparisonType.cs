namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// How two periods are compared: touching borders count as overlap or not.
    /// </summary>
    public enum PeriodComparisonType
    {
        OverlapsInclusiveBorder,
        OverlapsExclusiveBorder,
        ExcludeBoundaries = OverlapsExclusiveBorder,
        IncludeBoundaries = OverlapsInclusiveBorder
    }
}
