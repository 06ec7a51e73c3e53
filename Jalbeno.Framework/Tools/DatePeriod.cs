/*
 * Stores two dates without checking their order. Containment, overlap and intersection compare
 * them as whole days, and conversions to and from Zeitraum add or drop the times.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A period of whole days from Start to End, both included.
    /// </summary>
    public struct DatePeriod
    {
        public DatePeriod(DateTime start, DateTime end)
        {
            Start = start.Date;
            End = end.Date;
        }

        public DatePeriod(Date start, Date end)
            : this(start.Value, end.Value)
        {
        }

        public DatePeriod(Date day)
            : this(day, day)
        {
        }

        public Date Start { get; }

        public Date End { get; }

        public IEnumerable<DateTime> Days
        {
            get
            {
                var start = Start.Value;
                // Day 10 to day 12 gives three days; an End before Start gives none instead of a
                // negative count.
                return Enumerable.Range(0, Math.Max(0, (End.Value - start).Days + 1)).Select(i => start.AddDays(i));
            }
        }

        /// <summary>
        /// Unlike Days this is not clamped: a reversed period gives zero or a negative count.
        /// </summary>
        public int TotalDays => (End.Value - Start.Value).Days + 1;

        public bool ContainsDate(Date date) => Start <= date && date <= End;

        public bool ContainsPeriod(Zeitraum period) => ContainsDate(period.Start) && ContainsDate(period.End);

        public DatePeriod? GetOverlappingPeriod(DatePeriod other)
        {
            var start = Start > other.Start ? Start : other.Start;
            var end = End < other.End ? End : other.End;
            // Periods that touch share their border day, so day 1 to 5 and day 5 to 9 give day 5
            // to 5; disjoint ones give null.
            return start <= end ? new DatePeriod(start, end) : (DatePeriod?)null;
        }

        public bool ContainsPeriod(DatePeriod other) => other.Start.Value >= Start.Value && other.End.Value <= End.Value;

        public bool OverlapsWith(DatePeriod other) => Start.Value <= other.End.Value && other.Start.Value <= End.Value;

        /// <summary>
        /// From the start of the first day to the end of the last.
        /// </summary>
        public Zeitraum ToDate_DateTimePeriod() => new Zeitraum(Start, End.Value.AddDays(1).AddTicks(-1));

        /// <summary>
        /// Same result as ToDate_DateTimePeriod: the end is one tick before the next midnight.
        /// </summary>
        public Zeitraum DateTimePeriod() => ToDate_DateTimePeriod();

        /// <summary>
        /// Any time of day is dropped, so an end at 00:01 makes that whole day part of the period.
        /// </summary>
        public static DatePeriod GetDatePeriodFromDateTimePeriod(Zeitraum period) => new DatePeriod(period.Start, period.End);

        public override string ToString() => Start == End ? Start.ToString() : Start + " - " + End;
    }
}
