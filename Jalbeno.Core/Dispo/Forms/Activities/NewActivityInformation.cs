using System;

namespace Jalbeno.Dispo.Forms.Activities
{
    /// <summary>
    /// Where a new activity goes: its day, and whether in the morning (10:00) or in the evening (19:00).
    /// </summary>
    public class NewActivityInformation
    {
        public NewActivityInformation(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; }

        public bool IsMorning { get; set; }

        public DateTime Start => Date.Date.AddHours(IsMorning ? 10 : 19);
    }
}
