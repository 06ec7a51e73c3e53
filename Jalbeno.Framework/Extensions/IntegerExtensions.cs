namespace Jalbeno.Framework.Extensions
{
    public static class IntegerExtensions
    {
        /// <summary>
        /// Minutes as hours and minutes, e.g. 95 gives "1:35" and -30 gives "-0:30".
        /// </summary>
        public static string ToHourString(this int minutes)
        {
            var sign = minutes < 0 ? "-" : string.Empty;
            minutes = System.Math.Abs(minutes);
            return string.Format("{0}{1}:{2:00}", sign, minutes / 60, minutes % 60);
        }

        /// <summary>
        /// Minutes as hours and minutes with a leading zero, e.g. 95 gives "01:35".
        /// </summary>
        public static string ToHourMinuteString(this int minutes)
        {
            var sign = minutes < 0 ? "-" : string.Empty;
            minutes = System.Math.Abs(minutes);
            return string.Format("{0}{1:00}:{2:00}", sign, minutes / 60, minutes % 60);
        }
    }
}
