using System;

namespace Jalbeno.Framework.Extensions
{
    public static class StringContainsExtensions
    {
        /// <summary>
        /// Whether the text contains the part, ignoring case; a missing text contains nothing.
        /// </summary>
        public static bool ContainsIC(this string value, string part)
        {
            return value != null && part != null && value.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
