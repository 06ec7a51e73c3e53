using System;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A calendar month.
    /// </summary>
    public struct YearMonth : IEquatable<YearMonth>
    {
        public YearMonth(DateTime date)
            : this(date.Year, date.Month)
        {
        }

        public YearMonth(int year, int month)
            : this()
        {
            Year = year;
            Month = month;
        }

        public int Year { get; }

        public int Month { get; }

        public DateTime FirstDay => new DateTime(Year, Month, 1);

        public DateTime LastDay => FirstDay.AddMonths(1).AddDays(-1);

        /// <summary>
        /// The month's days, from the first to the last (without end time).
        /// </summary>
        public Zeitraum GetZeitraum() => GetZeitraum(false);

        public string GetMonthName() => System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Month);

        public static bool operator <=(YearMonth a, YearMonth b) => a.FirstDay <= b.FirstDay;

        public static bool operator >=(YearMonth a, YearMonth b) => a.FirstDay >= b.FirstDay;

        public YearMonth AddMonths(int months) => new YearMonth(new DateTime(Year, Month, 1).AddMonths(months));

        /// <summary>
        /// The month as a period: from its first day to its last day, with withEndTime to the last moment of it.
        /// </summary>
        public Zeitraum GetZeitraum(bool withEndTime)
        {
            var start = new DateTime(Year, Month, 1);
            return new Zeitraum(start, withEndTime ? start.AddMonths(1).AddTicks(-1) : start.AddMonths(1).AddDays(-1));
        }

        public bool Equals(YearMonth other) => Year == other.Year && Month == other.Month;

        public override bool Equals(object obj) => obj is YearMonth other && Equals(other);

        public override int GetHashCode() => Year * 12 + Month;

        public override string ToString() => new DateTime(Year, Month, 1).ToString("yyyy MMMM");
    }
}
