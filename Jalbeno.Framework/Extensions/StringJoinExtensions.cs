using System;

namespace Jalbeno.Framework.Extensions
{
    /// <summary>
    /// Joins texts with a separator, leaving out empty parts.
    /// </summary>
    public static class StringJoinExtensions
    {
        /// <summary>
        /// "a".Add("b", ": ") gives "a: b"; an empty side gives the other.
        /// </summary>
        public static string Add(this string value, string other, string separator)
        {
            if (string.IsNullOrEmpty(value))
                return other ?? string.Empty;
            if (string.IsNullOrEmpty(other))
                return value;
            return value + separator + other;
        }

        public static string AddWithSpace(this string value, string other) => value.Add(other, " ");

        public static string AddLine(this string value, string other) => value.Add(other, Environment.NewLine);
    }
}
