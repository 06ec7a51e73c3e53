namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The plan a report is built with.
    /// </summary>
    public class PlanFilter
    {
        public ts_DataAddressPlan Plan { get; set; }

        public string Title { get; set; }
    }
}
