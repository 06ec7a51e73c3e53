/*
 * Maps a public holiday row with its date and name; ToString returns the name.
 */
using System;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A public holiday.
    /// </summary>
    [Table("ts_holiday", "holidayid")]
    public class ts_DataHoliday : ts_DataObject
    {
        public int HolidayId { get; set; }
        public DateTime Date { get; set; }
        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
