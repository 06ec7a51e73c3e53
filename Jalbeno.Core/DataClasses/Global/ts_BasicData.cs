namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The master data lists the basic cache holds.
    /// </summary>
    public enum ts_BasicData
    {
        Season,
        Templates,
        TravelStepTemplate
    }
}
