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

        /// <summary>
        /// Appends the addition after the separator, e.g. "a".Add("b", ", ") gives "a, b"; an empty value gives the
        /// addition alone and an empty addition leaves the value.
        /// </summary>
        public static string Add(this string value, string addition, string separator)
        {
            if (string.IsNullOrEmpty(addition))
            {
                return value ?? string.Empty;
            }
            return string.IsNullOrEmpty(value) ? addition : value + separator + addition;
        }
    }
}
