using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The output settings of a report plan.
    /// </summary>
    public class PlanOutputSettings
    {
        public OutputFunction DefaultOutputFormat { get; set; }
    }
}
