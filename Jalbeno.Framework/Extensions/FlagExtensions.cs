using System;
using System.Linq;

namespace Jalbeno.Framework.Extensions
{
    public static class FlagExtensions
    {
        /// <summary>
        /// Any: the value is one of the given; All: it equals each of them.
        /// </summary>
        public static bool IsFlaggedWith<T>(this T value, FlagType flagType, params T[] values)
        {
            return flagType == FlagType.Any ? values.Any(v => Equals(v, value)) : values.All(v => Equals(v, value));
        }

        public static Tools.YearMonth GetYearMonth(this DateTime date) => new Tools.YearMonth(date);
    }
}
