using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A bonus for a workforce: an hourly surcharge (holiday, Sunday, night) or a fixed payment for short attendances.
    /// </summary>
    public class BonusPayment
    {
        public string Name { get; set; }

        public BonusPaymentType BonusType { get; set; }

        /// <summary>
        /// Surcharge per hour.
        /// </summary>
        public double HourlyBonusValue { get; set; }

        /// <summary>
        /// The night hours of a day that earn the night surcharge.
        /// </summary>
        public TimeRange NightTimeRange { get; set; }

        /// <summary>
        /// Attendances shorter than this (hours) get the fixed payment.
        /// </summary>
        public double FixDuration { get; set; }
    }
}
