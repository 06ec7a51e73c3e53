namespace Jalbeno.Framework.Extensions
{
    public static class StringAddExtensions
    {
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
