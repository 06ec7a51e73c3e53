/*
 * Holds the appointments, holidays and resources given to LoadData and serves them to an attached
 * ICalendarView, pushing the period, active day and refreshes to it when one is set. Display text,
 * appearance and tool tip start from the appointment's own values and are then handed to abstract
 * hooks that a subclass fills in. Changes, deletes and opening go through the subclass's CanWrite,
 * save, reject, delete and details methods, and the view is refreshed after each save attempt,
 * delete pass and open. Without a view, the calls on it are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.CalendarView
{
    /// <summary>
    /// Base of the calendar controllers: holds the loaded data, hands it to the calendar and carries out moves, resizes,
    /// deletes and opening details through the subclass's decisions.
    /// </summary>
    public abstract class CalendarViewController : ICalendarViewController
    {
        private readonly IMessageService m_baseMessageService;
        private readonly ILog m_log;
        private Zeitraum m_period;
        private DateTime m_activeDay;

        protected CalendarViewController(IMessageService messageService, ILog log, IColorService colorService, IAppointmentService appointmentService)
        {
            m_baseMessageService = messageService;
            m_log = log;
            ColorService = colorService;
        }

        protected IColorService ColorService { get; }

        public ICalendarView CalendarView { get; set; }

        public IList<IAppointment> Appointments { get; private set; } = new List<IAppointment>();

        public IList<IAppointmentResource> AppointmentResources { get; private set; } = new List<IAppointmentResource>();

        public IList<ts_DataHoliday> Holidays { get; private set; } = new List<ts_DataHoliday>();

        public Zeitraum Period
        {
            get { return m_period; }
            set
            {
                m_period = value;
                if (CalendarView != null)
                {
                    CalendarView.Period = value;
                }
            }
        }

        public DateTime ActiveDay
        {
            get { return m_activeDay; }
            set
            {
                m_activeDay = value;
                CalendarView?.ShowDay(value);
            }
        }

        /// <summary>
        /// Returns a fresh empty list when no view is attached, so callers can enumerate without a
        /// null check.
        /// </summary>
        public IList<IAppointment> SelectedAppointments => CalendarView?.SelectedAppointments ?? new List<IAppointment>();

        public void LoadData(IList<IAppointment> appointments, IList<ts_DataHoliday> holidays, IList<IAppointmentResource> resources)
        {
            // The lists themselves are kept, not copied, so removals in DeleteSelectedAppointments
            // also change the caller's list.
            Appointments = appointments;
            Holidays = holidays;
            AppointmentResources = resources;
            CalendarView?.RefreshData();
        }

        public AppointmentDisplayData GetDisplayData(IAppointment appointment)
        {
            var data = new AppointmentDisplayData { Text = appointment.AppointmentSubject, Description = appointment.Description };
            // The subclass may overwrite the defaults taken from the appointment.
            InitAppointmentDisplayText(appointment, data);
            return data;
        }

        public AppointmentAppearanceData GetAppearance(IAppointment appointment)
        {
            var data = new AppointmentAppearanceData { BackColor = appointment.Colors.BackColor };
            CustomizeAppointmentAppearance(appointment, data);
            return data;
        }

        public string GetToolTip(IAppointment appointment)
        {
            // The default tool tip is the display text after InitAppointmentDisplayText has run,
            // so a subclass's change to the text shows here too unless GetAppointmentToolTip
            // replaces it.
            var data = new ToolTipData { ToolTip = GetDisplayData(appointment).Text };
            GetAppointmentToolTip(appointment, data);
            return data.ToolTip;
        }

        public bool IsWritable(IAppointment appointment) => CanWrite(appointment);

        public bool ChangeAppointment(IAppointment appointment, DateTime start, DateTime end, int resourceId)
        {
            // Refused without touching the appointment or the view; the calendar control then
            // cancels the drag.
            if (!CanWrite(appointment))
            {
                return false;
            }
            // Values are written into the appointment before saving, so a refused save must be
            // undone by RejectAppointmentChanges before the view is rebuilt from the appointments.
            appointment.Start = start;
            appointment.End = end;
            appointment.ResourceId = resourceId;
            if (SaveAppointmentChanges(appointment, true))
            {
                CalendarView?.RefreshData();
                return true;
            }
            m_log?.Info("Change of appointment " + appointment.Id + " not saved.");
            RejectAppointmentChanges(appointment);
            CalendarView?.RefreshData();
            return false;
        }

        public bool DeleteSelectedAppointments()
        {
            var deleted = false;
            // Iterates a copy of the selection and skips appointments CanWrite refuses. Returns
            // true when at least one was deleted, and the view is refreshed even when none was.
            foreach (var appointment in SelectedAppointments.ToList().Where(CanWrite))
            {
                if (DeleteAppointment(appointment, true))
                {
                    // Removed from the list only after the subclass reports the delete as done, so
                    // a declined delete stays shown.
                    Appointments.Remove(appointment);
                    deleted = true;
                }
            }
            CalendarView?.RefreshData();
            return deleted;
        }

        public bool OpenAppointment(IAppointment appointment)
        {
            var result = OpenDetails(appointment);
            CalendarView?.RefreshData();
            return result;
        }

        protected abstract void GetAppointmentToolTip(IAppointment appointment, ToolTipData toolTipData);

        protected abstract void CustomizeAppointmentAppearance(IAppointment appointment, AppointmentAppearanceData appearanceData);

        protected abstract IAppointment CreateCopy(IAppointment appointment);

        /// <summary>
        /// ChangeAppointment passes true for letUserConfirm; a false result means the change is
        /// undone through RejectAppointmentChanges.
        /// </summary>
        protected abstract bool SaveAppointmentChanges(IAppointment appointment, bool letUserConfirm);

        protected abstract void RejectAppointmentChanges(IAppointment appointment);

        protected abstract bool CanCopy(IAppointment appointment);

        protected abstract void InitAppointmentDisplayText(IAppointment appointment, AppointmentDisplayData data);

        protected abstract bool CanWrite(IAppointment appointment);

        protected abstract bool OpenDetails(IAppointment appointment);

        protected abstract bool DeleteAppointment(IAppointment appointment, bool letUserConfirm);

        protected abstract IAppointment CreateNewAppointment(DateTime start, DateTime end, IAppointmentResource resource);
    }
}
