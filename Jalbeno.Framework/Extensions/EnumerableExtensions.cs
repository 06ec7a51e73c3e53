using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Joins the texts of the items with the separator; with Distinct each text once.
        /// </summary>
        public static string JoinToString<T>(this IEnumerable<T> items, string separator, Func<T, string> text, JoinToStringOptions options = JoinToStringOptions.None)
        {
            var texts = items.Select(text);
            if (options == JoinToStringOptions.Distinct)
            {
                texts = texts.Distinct();
            }
            return string.Join(separator, texts);
        }

        /// <summary>
        /// Whether the value equals one of the others.
        /// </summary>
        public static bool EqualsAny<T>(this T value, IEnumerable<T> others)
        {
            return others.Contains(value);
        }

        public static bool EqualsAny<T>(this T value, params T[] others)
        {
            return others.Contains(value);
        }

        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            return !items.Any();
        }
    }
}
