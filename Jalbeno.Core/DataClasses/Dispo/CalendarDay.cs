using System;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A day and its calendar row (null when the day has none).
    /// </summary>
    public class CalendarDay
    {
        public CalendarDay(DateTime date, ts_DataCalendar calendar)
        {
            Date = date;
            Calendar = calendar;
        }

        public DateTime Date { get; }

        public ts_DataCalendar Calendar { get; }
    }
}
