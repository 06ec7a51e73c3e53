using System;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A period of whole days.
    /// </summary>
    public class DatePeriod
    {
        public DatePeriod(DateTime start, DateTime end)
        {
            Start = start.Date;
            End = end.Date;
        }

        public DateTime Start { get; }

        public DateTime End { get; }

        public static DatePeriod GetDatePeriodFromDateTimePeriod(Zeitraum period) => new DatePeriod(period.Start, period.End);
    }
}
