/*
 * Describes a calendar control: the period it shows, what the user has selected (interval,
 * resource, appointments), and calls to jump to a day or reload the data.
 */
using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.CalendarView
{
    /// <summary>
    /// The calendar a controller shows its appointments in.
    /// </summary>
    public interface ICalendarView
    {
        Zeitraum Period { get; set; }

        /// <summary>
        /// The interval's end is exclusive, so a selection ending at midnight covers only the days
        /// before that midnight.
        /// </summary>
        CalendarInterval SelectedInterval { get; }

        IAppointmentResource SelectedResource { get; }

        IList<IAppointment> SelectedAppointments { get; }

        void ShowDay(System.DateTime day);

        void RefreshData();
    }
}
