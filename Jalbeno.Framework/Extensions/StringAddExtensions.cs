namespace Jalbeno.Framework.Extensions
{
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
