using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Jalbeno.Framework.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Compares ignoring case.
        /// </summary>
        public static bool EqualsIC(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Appends the extension in brackets, e.g. "a" and "b" give "a (b)"; an empty extension leaves the value.
        /// </summary>
        public static string AddWithBrackets(this string value, string extension)
        {
            return string.IsNullOrEmpty(extension) ? value : value + " (" + extension + ")";
        }
    }

    public static class CultureInfoExtensions
    {
        public static CultureInfo GetNeutralCulture(this CultureInfo culture)
        {
            while (!culture.IsNeutralCulture && !Equals(culture.Parent, CultureInfo.InvariantCulture))
            {
                culture = culture.Parent;
            }
            return culture;
        }
    }

    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }

    public static class ColorExtensions
    {
        public static bool ARGBEquals(this Color color, Color other)
        {
            return color.ToArgb() == other.ToArgb();
        }
    }
}
