using System;
using System.Collections.Generic;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A period of whole days from Start to End, both included.
    /// </summary>
    public struct DatePeriod
    {
        public DatePeriod(Date start, Date end)
        {
            Start = start;
            End = end;
        }

        public DatePeriod(DateTime start, DateTime end)
            : this(Date.FromDateTime(start), Date.FromDateTime(end))
        {
        }

        /// <summary>
        /// The single day.
        /// </summary>
        public DatePeriod(Date day)
            : this(day, day)
        {
        }

        public Date Start { get; }

        public Date End { get; }

        public int TotalDays => (End.ToDateTime() - Start.ToDateTime()).Days + 1;

        public IEnumerable<Date> Days
        {
            get
            {
                for (var day = Start; day <= End; day = day.AddDays(1))
                {
                    yield return day;
                }
            }
        }

        public static DatePeriod GetDatePeriodFromDateTimePeriod(Zeitraum period)
        {
            return new DatePeriod(period.Start, period.End);
        }

        /// <summary>
        /// The period from the start of its first day to the start of its last day, as Zeitraum keeps days.
        /// </summary>
        public Zeitraum ToDate_DateTimePeriod()
        {
            return new Zeitraum(Start.ToDateTime(), End.ToDateTime());
        }

        public bool ContainsDate(Date date) => Start <= date && date <= End;

        public bool ContainsPeriod(Zeitraum period) => ContainsDate(Date.FromDateTime(period.Start)) && ContainsDate(Date.FromDateTime(period.End));

        public DatePeriod? GetOverlappingPeriod(DatePeriod other)
        {
            var start = Start > other.Start ? Start : other.Start;
            var end = End < other.End ? End : other.End;
            return start <= end ? new DatePeriod(start, end) : (DatePeriod?)null;
        }

        public override string ToString() => Start + " - " + End;
    }
}
