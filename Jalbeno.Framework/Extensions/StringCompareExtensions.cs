using System;
using System.Linq;

namespace Jalbeno.Framework.Extensions
{
    public static class StringCompareExtensions
    {
        /// <summary>
        /// Whether the value equals one of the others, ignoring case.
        /// </summary>
        public static bool EqualsAnyIC(this string value, params string[] others)
        {
            return others.Any(o => string.Equals(value, o, StringComparison.OrdinalIgnoreCase));
        }
    }
}
