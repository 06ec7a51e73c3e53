using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.CalendarView
{
    /// <summary>
    /// The interval selected in a calendar; its end is exclusive.
    /// </summary>
    public class CalendarInterval
    {
        public CalendarInterval(Zeitraum period)
        {
            Period = period;
        }

        public Zeitraum Period { get; }

        /// <summary>
        /// The whole days selected: the end's day is left out when the end is at midnight.
        /// </summary>
        public DatePeriod GetDatePeriod()
        {
            var end = Period.End.TimeOfDay == System.TimeSpan.Zero && Period.End > Period.Start ? Period.End.AddDays(-1) : Period.End;
            return new DatePeriod(Period.Start, end);
        }
    }
}
