using System;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// Worker counts that differ from the default in a range of months (e.g. summer).
    /// </summary>
    public class WorkforceMonthCount
    {
        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int Count { get; set; }

        public int ReducedCount { get; set; }

        public bool Includes(DateTime date) => date.Date >= From.Date && date.Date <= To.Date;
    }
}
