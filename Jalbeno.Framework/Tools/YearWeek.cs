/*
 * Identifies a week by the date of its Monday, cut to midnight, and derives from that date its
 * week number and its seven-day period; equality and hashing compare only that date.
 */
using System;
using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// An ISO week (Monday to Sunday) of a year.
    /// </summary>
    public struct YearWeek : IEquatable<YearWeek>
    {
        public YearWeek(DateTime monday)
        {
            Monday = monday.Date;
        }

        public DateTime Monday { get; }

        /// <summary>
        /// The Thursday of a week decides its year, so the number is taken three days on: a week
        /// whose Monday lies in late December but whose Thursday falls in January counts as week 1.
        /// </summary>
        public int Week => CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(Monday.AddDays(3), CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

        public Zeitraum Period => new Zeitraum(Monday, Monday.AddDays(6));

        public bool Equals(YearWeek other) => Monday == other.Monday;

        public override bool Equals(object obj) => obj is YearWeek other && Equals(other);

        public override int GetHashCode() => Monday.GetHashCode();
    }
}
