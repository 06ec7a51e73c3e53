using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Joins the texts of the items with the separator.
        /// </summary>
        public static string JoinToString<T>(this IEnumerable<T> items, string separator, Func<T, string> text)
        {
            return string.Join(separator, items.Select(text));
        }
    }

    public static class StringAddExtensions
    {
        /// <summary>
        /// Appends separator, extension and suffix, e.g. "Meier" and "A" with " " and "." give "Meier A."; an empty
        /// extension leaves the value.
        /// </summary>
        public static string Add(this string value, string extension, string separator, string suffix)
        {
            return string.IsNullOrEmpty(extension) ? value : value + separator + extension + suffix;
        }
    }
}
