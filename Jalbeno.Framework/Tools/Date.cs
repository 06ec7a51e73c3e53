using System;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A day without time.
    /// </summary>
    public struct Date : IEquatable<Date>, IComparable<Date>
    {
        private readonly DateTime m_value;

        public Date(int year, int month, int day)
        {
            m_value = new DateTime(year, month, day);
        }

        private Date(DateTime value)
        {
            m_value = value.Date;
        }

        public static Date FromDateTime(DateTime value) => new Date(value);

        public DateTime ToDateTime() => m_value;

        public int Year => m_value.Year;

        public int Month => m_value.Month;

        public int Day => m_value.Day;

        public DayOfWeek DayOfWeek => m_value.DayOfWeek;

        public Date AddDays(int days) => new Date(m_value.AddDays(days));

        public TimeSpan Subtract(Date other) => m_value - other.m_value;

        public string ToShortDateString() => m_value.ToShortDateString();

        public override string ToString() => ToShortDateString();

        public bool Equals(Date other) => m_value == other.m_value;

        public override bool Equals(object obj) => obj is Date other && Equals(other);

        public override int GetHashCode() => m_value.GetHashCode();

        public int CompareTo(Date other) => m_value.CompareTo(other.m_value);

        public static bool operator ==(Date a, Date b) => a.Equals(b);

        public static bool operator !=(Date a, Date b) => !a.Equals(b);

        public static bool operator <(Date a, Date b) => a.m_value < b.m_value;

        public static bool operator >(Date a, Date b) => a.m_value > b.m_value;

        public static bool operator <=(Date a, Date b) => a.m_value <= b.m_value;

        public static bool operator >=(Date a, Date b) => a.m_value >= b.m_value;
    }
}
