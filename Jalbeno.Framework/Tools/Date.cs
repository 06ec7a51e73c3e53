/*
 * Wraps a DateTime cut to midnight, so values compare, hash and convert as days. Implicit
 * conversions both ways let it stand in for DateTime.
 */
using System;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A calendar day without time.
    /// </summary>
    public struct Date : IEquatable<Date>, IComparable<Date>
    {
        public Date(DateTime value)
        {
            // Dropping the time makes two values of one day equal: 14:30 and 08:00 on the same day
            // both store midnight.
            Value = value.Date;
        }

        public Date(int year, int month, int day)
            : this(new DateTime(year, month, day))
        {
        }

        /// <summary>
        /// default(Date) holds DateTime.MinValue.
        /// </summary>
        public DateTime Value { get; }

        public static Date FromDateTime(DateTime value) => new Date(value);

        public DateTime ToDateTime() => Value;

        public int Year => Value.Year;

        public int Month => Value.Month;

        public int Day => Value.Day;

        public DayOfWeek DayOfWeek => Value.DayOfWeek;

        public Date AddDays(int days) => new Date(Value.AddDays(days));

        /// <summary>
        /// Gives the difference as a TimeSpan of whole days, negative when other is later.
        /// </summary>
        public TimeSpan Subtract(Date other) => Value - other.Value;

        public int CompareTo(Date other) => Value.CompareTo(other.Value);

        /// <summary>
        /// Comparisons with a DateTime keep the other side's time, so a Date equals a DateTime only
        /// if that DateTime is at midnight.
        /// </summary>
        public static bool operator ==(Date a, DateTime b) => a.Value == b;

        public static bool operator !=(Date a, DateTime b) => a.Value != b;

        public static bool operator ==(DateTime a, Date b) => a == b.Value;

        public static bool operator !=(DateTime a, Date b) => a != b.Value;

        public static bool operator <(Date a, Date b) => a.Value < b.Value;

        public static bool operator >(Date a, Date b) => a.Value > b.Value;

        public static bool operator <=(Date a, Date b) => a.Value <= b.Value;

        public static bool operator >=(Date a, Date b) => a.Value >= b.Value;

        public static implicit operator DateTime(Date date) => date.Value;

        /// <summary>
        /// Any DateTime converts silently and loses its time of day.
        /// </summary>
        public static implicit operator Date(DateTime date) => new Date(date);

        public static bool operator ==(Date a, Date b) => a.Value == b.Value;

        public static bool operator !=(Date a, Date b) => a.Value != b.Value;

        public bool Equals(Date other) => Value == other.Value;

        public override bool Equals(object obj) => obj is Date other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public string ToShortDateString() => Value.ToShortDateString();

        /// <summary>
        /// Uses the current culture's short date pattern.
        /// </summary>
        public override string ToString() => Value.ToShortDateString();
    }
}
