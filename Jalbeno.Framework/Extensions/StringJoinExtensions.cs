namespace Jalbeno.Framework.Extensions
{
    public static class StringJoinExtensions
    {
        /// <summary>
        /// The value and the addition joined by the separator; either alone when the other is empty.
        /// </summary>
        public static string Add(this string value, string addition, string separator)
        {
            if (string.IsNullOrEmpty(addition))
            {
                return value ?? string.Empty;
            }
            return string.IsNullOrEmpty(value) ? addition : value + separator + addition;
        }

        public static string AddWithSpace(this string value, string addition) => value.Add(addition, " ");

        public static string AddLine(this string value, string addition) => value.Add(addition, "\n");
    }
}
