using System;
using System.Collections.Generic;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A period of time from Start to End. A period made from days (dates without time) reaches to the
    /// end of its last day for the day-based members (NumDays, Days, ContainsDate).
    /// </summary>
    public struct Zeitraum : IEquatable<Zeitraum>
    {
        public Zeitraum(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// The single day of the date.
        /// </summary>
        public Zeitraum(DateTime day)
            : this(day.Date, day.Date)
        {
        }

        public DateTime Start { get; }

        public DateTime End { get; }

        public int NumDays => (End.Date - Start.Date).Days + 1;

        public IEnumerable<DateTime> Days
        {
            get
            {
                for (var day = Start.Date; day <= End.Date; day = day.AddDays(1))
                {
                    yield return day;
                }
            }
        }

        public TimeSpan GetTimeSpan()
        {
            return End - Start;
        }

        /// <summary>
        /// With timeExact the time of the date counts, else only its day.
        /// </summary>
        public bool ContainsDate(DateTime date, bool timeExact = false)
        {
            return timeExact ? Start <= date && date <= End : Start.Date <= date.Date && date.Date <= End.Date;
        }

        public bool ContainsPeriod(Zeitraum other)
        {
            return Start <= other.Start && other.End <= End;
        }

        public Zeitraum Expand(Zeitraum other)
        {
            return new Zeitraum(other.Start < Start ? other.Start : Start, other.End > End ? other.End : End);
        }

        public bool OverlapsWith(Zeitraum other)
        {
            return OverlapsWith(other, PeriodComparisonType.ExcludeBoundaries);
        }

        public bool OverlapsWith(Zeitraum other, PeriodComparisonType comparison)
        {
            return comparison == PeriodComparisonType.IncludeBoundaries
                ? Start <= other.End && other.Start <= End
                : Start < other.End && other.Start < End;
        }

        public int OverlapsMinutesWith(Zeitraum other)
        {
            var start = Start > other.Start ? Start : other.Start;
            var end = End < other.End ? End : other.End;
            return end > start ? (int)(end - start).TotalMinutes : 0;
        }

        public Zeitraum? GetOverlappingPeriod(Zeitraum other)
        {
            var start = Start > other.Start ? Start : other.Start;
            var end = End < other.End ? End : other.End;
            return start <= end ? new Zeitraum(start, end) : (Zeitraum?)null;
        }

        public string ToString(string format)
        {
            return Start.ToString(format) + " - " + End.ToString(format);
        }

        public override string ToString()
        {
            return Start.TimeOfDay == TimeSpan.Zero && End.TimeOfDay == TimeSpan.Zero ? ToString("d") : ToString("g");
        }

        public string PrettyPrint(string unknown)
        {
            return Start == DateTime.MinValue && End == DateTime.MinValue ? unknown : ToString();
        }

        public bool Equals(Zeitraum other)
        {
            return Start == other.Start && End == other.End;
        }

        public override bool Equals(object obj)
        {
            return obj is Zeitraum other && Equals(other);
        }

        public override int GetHashCode()
        {
            return Start.GetHashCode() * 397 ^ End.GetHashCode();
        }

        public static bool operator ==(Zeitraum a, Zeitraum b) => a.Equals(b);

        public static bool operator !=(Zeitraum a, Zeitraum b) => !a.Equals(b);
    }
}
