using System;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A calendar day without time.
    /// </summary>
    public struct Date : IEquatable<Date>
    {
        public Date(DateTime value)
        {
            Value = value.Date;
        }

        public DateTime Value { get; }

        public static implicit operator DateTime(Date date) => date.Value;

        public static implicit operator Date(DateTime date) => new Date(date);

        public static bool operator ==(Date a, Date b) => a.Value == b.Value;

        public static bool operator !=(Date a, Date b) => a.Value != b.Value;

        public bool Equals(Date other) => Value == other.Value;

        public override bool Equals(object obj) => obj is Date other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public string ToShortDateString() => Value.ToShortDateString();

        public override string ToString() => Value.ToShortDateString();
    }
}
