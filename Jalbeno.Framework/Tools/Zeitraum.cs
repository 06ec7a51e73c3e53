using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A period from a start to an end.
    /// </summary>
    public struct Zeitraum : IComparable<Zeitraum>, IComparable
    {
        public Zeitraum(DateTime start, DateTime end)
            : this()
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// The whole day.
        /// </summary>
        public Zeitraum(DateTime day)
            : this(day.Date, day.Date.AddDays(1).AddTicks(-1))
        {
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

        /// <summary>
        /// Shown by ToString instead of the dates when set.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// The calendar days touched, both ends counted: the 3rd to the 5th gives 3.
        /// </summary>
        public int NumDays => (End.Date - Start.Date).Days + 1;

        public IEnumerable<DateTime> Days
        {
            get
            {
                var start = Start.Date;
                return Enumerable.Range(0, Math.Max(0, NumDays)).Select(i => start.AddDays(i));
            }
        }

        /// <summary>
        /// The calendar months touched, in order.
        /// </summary>
        public IEnumerable<YearMonth> Month
        {
            get
            {
                var end = new YearMonth(End);
                for (var month = new YearMonth(Start); month <= end; month = month.AddMonths(1))
                {
                    yield return month;
                }
            }
        }

        /// <summary>
        /// The number of calendar days the period touches.
        /// </summary>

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

        /// <summary>
        /// With timeExact the time of the date counts, else only its day.
        /// </summary>
        public bool ContainsDate(DateTime date, bool timeExact) => timeExact ? ContainsDate(date) : Start.Date <= date.Date && date.Date <= End.Date;

        public string ToString(string format) => Start.ToString(format) + " - " + End.ToString(format);

        public TimeSpan GetTimeSpan() => End - Start;

        public Zeitraum Expand(Zeitraum other) => new Zeitraum(other.Start < Start ? other.Start : Start, other.End > End ? other.End : End);

        public static bool operator ==(Zeitraum a, Zeitraum b) => a.Start == b.Start && a.End == b.End;

        public static bool operator !=(Zeitraum a, Zeitraum b) => !(a == b);

        public override bool Equals(object obj) => obj is Zeitraum other && this == other;

        public override int GetHashCode() => Start.GetHashCode() * 397 ^ End.GetHashCode();

        public bool ContainsPeriod(Zeitraum other) => other.Start >= Start && other.End <= End;

        public bool OverlapsWith(Zeitraum other) => OverlapsWith(other, PeriodComparisonType.OverlapsInclusiveBorder);

        public bool OverlapsWith(Zeitraum other, PeriodComparisonType comparisonType)
        {
            return comparisonType == PeriodComparisonType.OverlapsExclusiveBorder
                ? Start < other.End && other.Start < End
                : Start <= other.End && other.Start <= End;
        }

        public Zeitraum? GetOverlappingPeriod(Zeitraum other) => GetOverlappingPeriod(other, PeriodComparisonType.OverlapsInclusiveBorder);

        public Zeitraum? GetOverlappingPeriod(Zeitraum other, PeriodComparisonType comparisonType)
        {
            if (!OverlapsWith(other, comparisonType))
            {
                return null;
            }
            return new Zeitraum(Start > other.Start ? Start : other.Start, End < other.End ? End : other.End);
        }

        /// <summary>
        /// The dates of this period as a date period.
        /// </summary>
        public DatePeriod GetDatePeriodFromDateTimePeriod() => new DatePeriod(Start, End);

        public string PrettyPrint() => ToString();

        /// <summary>
        /// The dates in the date format (empty: the short date), one date for a single day.
        /// </summary>
        public string PrettyPrint(string dateFormat)
        {
            var format = string.IsNullOrEmpty(dateFormat) ? "d" : dateFormat;
            return Start.Date == End.Date ? Start.ToString(format) : Start.ToString(format) + " - " + End.ToString(format);
        }

        public int CompareTo(Zeitraum other)
        {
            var result = Start.CompareTo(other.Start);
            return result != 0 ? result : End.CompareTo(other.End);
        }

        public int CompareTo(object obj) => CompareTo((Zeitraum)obj);

        public override string ToString() => Caption ?? Start.ToString("g") + " - " + End.ToString("g");
    }

    public static partial class ts_DateTime
    {
        private static readonly Regex TimeRange = new Regex(@"(?<start>\d{1,2}[:.]\d{2})?\s*-\s*(?<end>\d{1,2}[:.]\d{2})|(?<start>\d{1,2}[:.]\d{2})");

        /// <summary>
        /// The day the program works on; times read from text fall on it.
        /// </summary>
        public static DateTime BaseDate { get; set; } = DateTime.Today;

        /// <summary>
        /// The period the program works in: one year from the base date.
        /// </summary>
        public static Zeitraum BaseDatePeriod => new Zeitraum(BaseDate, BaseDate.AddYears(1).AddTicks(-1));

        /// <summary>
        /// Reads the last time range ("10:00-12:00", "10:00", "-12:00") from a text, as times on the base date; a
        /// part that is not given is null.
        /// </summary>
        public static OperationResult<Tuple<DateTime?, DateTime?>> GetLastStartAndEnd(string text)
        {
            var matches = TimeRange.Matches(text ?? string.Empty);
            if (matches.Count == 0)
            {
                return OperationResult.Succeeded(Tuple.Create<DateTime?, DateTime?>(null, null));
            }
            var last = matches[matches.Count - 1];
            return OperationResult.Succeeded(Tuple.Create(ToTime(last.Groups["start"]), ToTime(last.Groups["end"])));
        }

        private static DateTime? ToTime(Group group)
        {
            if (!group.Success)
            {
                return null;
            }
            var parts = group.Value.Split(':', '.');
            return BaseDate.Date.AddHours(int.Parse(parts[0])).AddMinutes(int.Parse(parts[1]));
        }
    }
}
