/*
 * AddLine appends after a "\n" through Add, and JoinToString joins the items' string forms with a
 * separator.
 */
using System.Collections.Generic;

namespace Jalbeno.Framework.Extensions
{
    public static class StringJoinExtensions
    {
        public static string AddLine(this string value, string addition) => value.Add(addition, "\n");

        public static string JoinToString<T>(this IEnumerable<T> items, string separator) => string.Join(separator, items);
    }
}
