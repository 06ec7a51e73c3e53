using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Extensions
{
    public static class StringJoinExtensions
    {
        /// <summary>
        /// Joins the two with the separator; an empty side gives the other: "a".Add("b", "-") is "a-b".
        /// </summary>
        public static string Add(this string value, string other, string separator)
        {
            if (string.IsNullOrEmpty(value))
            {
                return other ?? string.Empty;
            }
            return string.IsNullOrEmpty(other) ? value : value + separator + other;
        }

        /// <summary>
        /// Adds the other on a new line.
        /// </summary>
        public static string AddLine(this string value, string other) => value.Add(other, Environment.NewLine);

        public static string JoinToString<T>(this IEnumerable<T> items, string separator) => string.Join(separator, items);
    }
}
