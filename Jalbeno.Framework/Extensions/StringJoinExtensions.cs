namespace Jalbeno.Framework.Extensions
{
    public static class StringJoinExtensions
    {
        /// <summary>
        /// Joins the two with the separator; when one is empty, the other alone.
        /// </summary>
        public static string Add(this string value, string other, string separator)
        {
            if (string.IsNullOrEmpty(value))
                return other;
            return string.IsNullOrEmpty(other) ? value : value + separator + other;
        }
    }
}
