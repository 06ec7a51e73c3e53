using System;

namespace Jalbeno.DataClasses.Plan
{
    public class GeneralWorkforceAmount
    {
        public DateTime ValidFrom { get; set; }

        /// <summary>
        /// Wage per hour.
        /// </summary>
        public double BasicAmount { get; set; }

        /// <summary>
        /// Fixed payment per worker for a short attendance.
        /// </summary>
        public double FixAmount { get; set; }
    }
}
