namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Where a template step lies in the period it is inserted for.
    /// </summary>
    public enum DurationInPeriod
    {
        Whole,
        Start,
        End
    }
}
