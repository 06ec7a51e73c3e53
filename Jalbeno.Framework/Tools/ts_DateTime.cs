/*
 * Parses a time-of-day range from text and formats times either as hours or as hours and minutes.
 * GetTimes splits the text on '-', parses each side with TryGetTime and places both times on
 * DateTime.MinValue.
 */
using System;
using System.Globalization;

namespace Jalbeno.Framework.Tools
{
    public static partial class ts_DateTime
    {
        /// <summary>
        /// Reads a time range such as "08:00-16:00" or "8-16:30"; the times lie on the first day of the
        /// calendar. Anything else gives null.
        /// </summary>
        public static Zeitraum? GetTimes(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            // Exactly one '-' is allowed: "8-12-14" gives three parts and so null.
            var parts = text.Split('-');
            if (parts.Length != 2 || !TryGetTime(parts[0], out var start) || !TryGetTime(parts[1], out var end))
            {
                return null;
            }
            // An end before the start is not moved to the next day: "22-06" gives an End that lies
            // earlier than its Start.
            return new Zeitraum(DateTime.MinValue + start, DateTime.MinValue + end);
        }

        private static bool TryGetTime(string text, out TimeSpan time)
        {
            time = TimeSpan.Zero;
            text = text.Trim();
            // "HHmm" reads "0830" as 8:30 and "H" reads "8" as 8:00; hours run 0 to 23, so "24:00"
            // fails.
            var formats = new[] { "H:mm", "HH:mm", "H", "HH", "HHmm" };
            if (DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value))
            {
                time = value.TimeOfDay;
                return true;
            }
            return false;
        }

        public static string TimeFormat(DateTime time, ts_TimeFormat format)
        {
            // Every value other than Hour gives the 24-hour "HH:mm": 14:05 gives "14:05", while
            // Hour gives "14".
            return format == ts_TimeFormat.Hour ? time.ToString("HH") : time.ToString("HH:mm");
        }
    }
}
