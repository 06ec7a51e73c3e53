using System;
using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A calendar month of a year.
    /// </summary>
    public struct YearMonth
    {
        public YearMonth(DateTime date)
        {
            FirstDay = new DateTime(date.Year, date.Month, 1);
        }

        public DateTime FirstDay { get; }

        public DateTime LastDay => FirstDay.AddMonths(1).AddDays(-1);

        public int Month => FirstDay.Month;

        public YearMonth AddMonths(int months) => new YearMonth(FirstDay.AddMonths(months));

        public Zeitraum GetZeitraum() => new Zeitraum(FirstDay, LastDay);

        public string GetMonthName() => CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Month);

        public static bool operator <=(YearMonth a, YearMonth b) => a.FirstDay <= b.FirstDay;

        public static bool operator >=(YearMonth a, YearMonth b) => a.FirstDay >= b.FirstDay;
    }
}
