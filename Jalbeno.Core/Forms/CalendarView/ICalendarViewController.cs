using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.CalendarView
{
    /// <summary>
    /// Loads appointments into a calendar and decides what the user may do with them.
    /// </summary>
    public interface ICalendarViewController
    {
        Zeitraum Period { get; set; }

        DateTime ActiveDay { get; set; }

        ICalendarView CalendarView { get; set; }

        IList<IAppointment> Appointments { get; }

        IList<IAppointmentResource> AppointmentResources { get; }

        IList<ts_DataHoliday> Holidays { get; }

        IList<IAppointment> SelectedAppointments { get; }

        AppointmentDisplayData GetDisplayData(IAppointment appointment);

        AppointmentAppearanceData GetAppearance(IAppointment appointment);

        string GetToolTip(IAppointment appointment);

        bool IsWritable(IAppointment appointment);

        /// <summary>
        /// Moves or resizes the appointment; the change is saved or, if refused, undone.
        /// </summary>
        bool ChangeAppointment(IAppointment appointment, DateTime start, DateTime end, int resourceId);

        bool DeleteSelectedAppointments();

        bool OpenAppointment(IAppointment appointment);
    }
}
