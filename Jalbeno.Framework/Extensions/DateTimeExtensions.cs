using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework.Extensions
{
    /// <summary>
    /// Weeks run from Monday to Sunday.
    /// </summary>
    public static class DateTimeExtensions
    {
        public static DateTime GetFirstDayInWeek(this DateTime date)
        {
            return date.Date.GetLastWeekday(DayOfWeek.Monday);
        }

        public static DateTime GetLastDayInWeek(this DateTime date)
        {
            return date.Date.GetNextWeekday(DayOfWeek.Sunday);
        }

        /// <summary>
        /// The day itself when it is that weekday, else the one before.
        /// </summary>
        public static DateTime GetLastWeekday(this DateTime date, DayOfWeek dayOfWeek)
        {
            return date.AddDays(-(((int)date.DayOfWeek - (int)dayOfWeek + 7) % 7));
        }

        /// <summary>
        /// The day itself when it is that weekday, else the one after.
        /// </summary>
        public static DateTime GetNextWeekday(this DateTime date, DayOfWeek dayOfWeek)
        {
            return date.AddDays(((int)dayOfWeek - (int)date.DayOfWeek + 7) % 7);
        }

        public static Date GetLastWeekday(this Date date, DayOfWeek dayOfWeek)
        {
            return Date.FromDateTime(date.ToDateTime().GetLastWeekday(dayOfWeek));
        }

        public static Date GetNextWeekday(this Date date, DayOfWeek dayOfWeek)
        {
            return Date.FromDateTime(date.ToDateTime().GetNextWeekday(dayOfWeek));
        }

        public static YearWeek GetYearWeek(this DateTime date)
        {
            return new YearWeek(date.GetFirstDayInWeek());
        }
    }
}
