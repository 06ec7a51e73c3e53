using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Jalbeno.Framework.Extensions
{
    public static class StringExtensions
    {
        public static string AddWithSpace(this string value, string addition) => value.Add(addition, " ");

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

        /// <summary>
        /// The first characters of the value, all of it when shorter.
        /// </summary>
        public static string Left(this string value, int length)
        {
            return value == null || value.Length <= length ? value : value.Substring(0, length);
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
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// Adds the value unless the key is there already; false then.
        /// </summary>
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
            {
                return false;
            }
            dictionary.Add(key, value);
            return true;
        }

        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
        {
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// With distinct each text is joined once.
        /// </summary>
        public static string JoinToString<T>(this IEnumerable<T> items, string separator, bool distinct, Func<T, string> selector)
        {
            var texts = items.Select(selector);
            return string.Join(separator, distinct ? texts.Distinct() : texts);
        }

        /// <summary>
        /// The ids joined with commas, e.g. "1,2,3".
        /// </summary>
        public static string JoinIdString<T>(this IEnumerable<T> items, Func<T, int> id)
        {
            return string.Join(",", items.Select(id).Distinct());
        }

        /// <summary>
        /// The ids that are set, joined with commas.
        /// </summary>
        public static string JoinIdString<T>(this IEnumerable<T> items, Func<T, int?> id)
        {
            return string.Join(",", items.Select(id).Where(i => i.HasValue).Distinct());
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }

    public static class FontExtensions
    {
        public static FontStyle GetFontStyle(this Font font) => font.Style;
    }

    public static class ColorExtensions
    {
        public static bool ARGBEquals(this Color color, Color other)
        {
            return color.ToArgb() == other.ToArgb();
        }
    }
}
