using System;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A period of date-times from Start to End.
    /// </summary>
    public struct Zeitraum
    {
        public Zeitraum(DateTime start, DateTime end)
            : this()
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// The time range on the given day; a range ending at or before its start ends on the next day.
        /// </summary>
        public Zeitraum(DateTime date, TimeRange range)
            : this(date.Date + range.Start, date.Date + range.End + (range.End <= range.Start ? TimeSpan.FromDays(1) : TimeSpan.Zero))
        {
        }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public bool ContainsDate(DateTime date) => date >= Start && date <= End;

        /// <summary>
        /// The whole minutes both periods share, 0 when they do not overlap.
        /// </summary>
        public int OverlapsMinutesWith(Zeitraum other)
        {
            var start = Start > other.Start ? Start : other.Start;
            var end = End < other.End ? End : other.End;
            return end > start ? (int)(end - start).TotalMinutes : 0;
        }

        public override string ToString()
        {
            return Start.Date == End.Date ? Start.ToShortDateString() : Start.ToShortDateString() + " - " + End.ToShortDateString();
        }
    }
}
