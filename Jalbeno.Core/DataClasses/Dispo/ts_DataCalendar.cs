using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A calendar day with its occupancy offset in percent points.
    /// </summary>
    [Table("ts_calendar", "calendarid")]
    public class ts_DataCalendar : ts_DataObject
    {
        public int CalendarId { get; set; }
        public DateTime Day { get; set; }
        public double CapacityOffset { get; set; }

        public bool Save(out string message)
        {
            message = string.Empty;
            Save();
            return true;
        }
    }
}
