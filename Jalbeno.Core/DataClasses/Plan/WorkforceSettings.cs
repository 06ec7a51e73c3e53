using System;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// One workforce of a stage in a workforce cost plan: how many work the whole performance and how many only up
    /// to the first break, how long before and after the performance, and their bonuses.
    /// </summary>
    public class WorkforceSettings
    {
        public string WorkforceTypeName { get; set; }

        public GeneralWorkforce GeneralWorkforce { get; set; }

        public int Count { get; set; }

        public int ReducedCount { get; set; }

        public WorkforceMonthCount[] DifferentMonthCounts { get; set; }

        public int PrePerformanceOffsetMinutes { get; set; }

        public int PastPerformanceOffsetMinutes { get; set; }

        public BonusPayment[] BonusPayment { get; set; } = new BonusPayment[0];

        /// <summary>
        /// Wage per hour on the date.
        /// </summary>
        public double GetBasicAmount(DateTime date) => GeneralWorkforce?.GetBasicAmount(date) ?? 0d;
    }
}
