using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A period of date-times from Start to End.
    /// </summary>
    public struct Zeitraum
    {
        public Zeitraum(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        /// <summary>
        /// The calendar days touched, both ends counted.
        /// </summary>
        public IEnumerable<DateTime> Days
        {
            get
            {
                var start = Start.Date;
                return Enumerable.Range(0, Math.Max(0, (End.Date - start).Days + 1)).Select(i => start.AddDays(i));
            }
        }

        public bool ContainsPeriod(Zeitraum other) => other.Start >= Start && other.End <= End;

        public bool OverlapsWith(Zeitraum other) => Start <= other.End && other.Start <= End;

        /// <summary>
        /// The dates in the date format (empty: the short date), one date for a single day.
        /// </summary>
        public string PrettyPrint(string dateFormat = null)
        {
            var format = string.IsNullOrEmpty(dateFormat) ? "d" : dateFormat;
            return Start.Date == End.Date ? Start.ToString(format) : Start.ToString(format) + " - " + End.ToString(format);
        }

        public static bool operator ==(Zeitraum a, Zeitraum b) => a.Start == b.Start && a.End == b.End;

        public static bool operator !=(Zeitraum a, Zeitraum b) => !(a == b);

        public override bool Equals(object obj) => obj is Zeitraum other && this == other;

        public override int GetHashCode() => Start.GetHashCode() ^ End.GetHashCode();

        public override string ToString() => PrettyPrint();
    }
}
