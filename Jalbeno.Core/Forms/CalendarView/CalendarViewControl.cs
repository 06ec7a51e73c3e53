/*
 * Mirrors a calendar controller's resources and appointments in a scheduler control and passes the
 * scheduler's input back to that controller. RefreshData rebuilds every scheduler resource and
 * appointment from the controller and records in a map which scheduler item stands for which
 * IAppointment. Selection, tool tips, drags, deletes and double clicks are translated through that
 * map. Assigning Controller links the controller back to this view, which is how the controller's
 * period, active day and refresh calls reach the scheduler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraScheduler;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.CalendarView
{
    /// <summary>
    /// A calendar on the scheduler: shows the controller's resources and appointments over its period, passes the
    /// user's moves, resizes, deletes and double clicks to the controller.
    /// </summary>
    public class CalendarViewControl : UserControl, ICalendarView
    {
        private readonly SchedulerControl m_scheduler = new SchedulerControl { Dock = DockStyle.Fill };
        private readonly ToolTip m_toolTip = new ToolTip();
        private ICalendarViewController m_controller;
        /// <summary>
        /// Default period until one is set: from today to 30 days later.
        /// </summary>
        private Zeitraum m_period = new Zeitraum(DateTime.Today, DateTime.Today.AddDays(30));
        /// <summary>
        /// Maps each scheduler item back to the appointment it was built from. It is replaced on
        /// every RefreshData, and selection and drag handling ignore items that are not in it.
        /// </summary>
        private Dictionary<Appointment, IAppointment> m_appointments = new Dictionary<Appointment, IAppointment>();

        public CalendarViewControl()
        {
            Controls.Add(m_scheduler);
            m_scheduler.AppointmentChanging += SchedulerOnAppointmentChanging;
            m_scheduler.AppointmentDoubleClick += (s, e) => OpenSelected();
            m_scheduler.KeyDown += SchedulerOnKeyDown;
            // The tool tip follows the first selected appointment and is cleared when none is
            // selected.
            m_scheduler.SelectionChanged += (s, e) =>
                m_toolTip.SetToolTip(m_scheduler, m_scheduler.SelectedAppointments.Select(a => a.ToolTip).FirstOrDefault());
        }

        public ICalendarViewController Controller
        {
            get { return m_controller; }
            set
            {
                m_controller = value;
                if (value != null)
                {
                    // The back link lets the controller's Period, ActiveDay and LoadData reach
                    // this control.
                    value.CalendarView = this;
                }
            }
        }

        public CalendarViewType ActiveViewType { get; set; }

        public ContextMenuStrip PopupMenuStrip
        {
            get { return m_scheduler.ContextMenuStrip; }
            set { m_scheduler.ContextMenuStrip = value; }
        }

        public ContextMenuStrip DayHeaderMenuStrip { get; set; }

        public ContextMenuStrip ResourceHeaderMenuStrip { get; set; }

        public double PercentageScrolled { get; set; }

        public bool ShowDateNavigationBar { get; set; }

        public int TimeScaleWidth { get; set; }

        /// <summary>
        /// The width of the resource column.
        /// </summary>
        public int ResourcesSplitterPosition
        {
            get { return m_scheduler.ResourceColumnWidth; }
            // Zero or negative widths are ignored and the current width is kept; setting 0 leaves
            // the column as it was.
            set { m_scheduler.ResourceColumnWidth = value > 0 ? value : m_scheduler.ResourceColumnWidth; }
        }

        /// <summary>
        /// The number of resource rows shown at once.
        /// </summary>
        public int ResourcesPerPage { get; set; } = 20;

        public Zeitraum Period
        {
            get { return m_period; }
            set
            {
                // The scheduler starts at the period's start date with its time dropped and covers
                // NumDays days.
                m_period = value;
                m_scheduler.Start = value.Start.Date;
                m_scheduler.DayCount = value.NumDays;
                m_scheduler.Invalidate();
            }
        }

        public CalendarInterval SelectedInterval => new CalendarInterval(new Zeitraum(m_scheduler.SelectedInterval.Start, m_scheduler.SelectedInterval.End));

        /// <summary>
        /// Matched by Id against the controller's resources; null when there is no controller, no
        /// selection or no match.
        /// </summary>
        public IAppointmentResource SelectedResource => Controller?.AppointmentResources.FirstOrDefault(r => Equals(r.Id, m_scheduler.SelectedResource?.Id));

        /// <summary>
        /// Scheduler items with no entry in the map are left out.
        /// </summary>
        public IList<IAppointment> SelectedAppointments => m_scheduler.SelectedAppointments.Where(m_appointments.ContainsKey).Select(a => m_appointments[a]).ToList();

        /// <summary>
        /// Scrolls the day to the left and selects it on the selected (else the first) resource row.
        /// </summary>
        public void ShowDay(DateTime day)
        {
            // Falls back to the first row when nothing is selected; with no resources, the
            // interval is selected without a row.
            var resource = m_scheduler.SelectedResource ?? m_scheduler.Resources.FirstOrDefault();
            m_scheduler.SelectInterval(day.Date, day.Date.AddDays(1), resource);
            m_scheduler.ScrollToDay(day);
        }

        /// <summary>
        /// Selects the days from start to end (exclusive) on the resource's row.
        /// </summary>
        public void SelectInterval(DateTime start, DateTime end, IAppointmentResource resource)
        {
            // A null resource, or one without a scheduler row, passes null as the row.
            m_scheduler.SelectInterval(start, end, m_scheduler.Resources.FirstOrDefault(r => Equals(r.Id, resource?.Id)));
        }

        /// <summary>
        /// Selects the appointment as a click on it does.
        /// </summary>
        public void SelectAppointment(IAppointment appointment)
        {
            // Finds the scheduler item by reference; Key is null when the appointment is not
            // shown.
            var item = m_appointments.FirstOrDefault(p => p.Value == appointment).Key;
            m_scheduler.SelectInterval(appointment.Start, appointment.End, m_scheduler.Resources.FirstOrDefault(r => Equals(r.Id, appointment.ResourceId)));
            // Cleared after the interval is selected, so at most this one item ends up selected.
            m_scheduler.SelectedAppointments.Clear();
            if (item != null)
            {
                m_scheduler.SelectedAppointments.Add(item);
            }
        }

        public void RefreshData()
        {
            m_scheduler.Resources.Clear();
            m_scheduler.Appointments.Clear();
            // Read before the map is replaced, because SelectedAppointments translates through the
            // old map; the selection is restored below by matching IAppointment objects.
            var selected = SelectedAppointments;
            m_appointments = new Dictionary<Appointment, IAppointment>();
            if (Controller == null)
            {
                return;
            }
            foreach (var resource in Controller.AppointmentResources)
            {
                // The resource colour comes from an OLE colour value; a resource without one gets
                // Color.Empty.
                m_scheduler.Resources.Add(new Resource
                {
                    Id = resource.Id,
                    Caption = resource.Caption,
                    Color = resource.OleColor.HasValue ? ColorTranslator.FromOle(resource.OleColor.Value) : Color.Empty
                });
            }
            foreach (var appointment in Controller.Appointments)
            {
                // Each item carries the controller's decisions: display text as subject, tool tip,
                // background colour, and read-only when the appointment is not writable.
                var item = new Appointment
                {
                    Id = appointment.Id,
                    Start = appointment.Start,
                    End = appointment.End,
                    ResourceId = appointment.ResourceId,
                    Subject = Controller.GetDisplayData(appointment).Text,
                    ToolTip = Controller.GetToolTip(appointment),
                    BackColor = Controller.GetAppearance(appointment).BackColor,
                    ReadOnly = !Controller.IsWritable(appointment)
                };
                m_scheduler.Appointments.Add(item);
                m_appointments[item] = appointment;
                if (selected.Contains(appointment))
                {
                    m_scheduler.SelectedAppointments.Add(item);
                }
            }
            m_scheduler.RefreshData();
        }

        private void SchedulerOnAppointmentChanging(object sender, AppointmentChangedEventArgs e)
        {
            if (!m_appointments.TryGetValue(e.Appointment, out var appointment))
            {
                return;
            }
            // A refused change cancels the scheduler's move or resize; a null new resource id
            // becomes 0 through Convert.ToInt32.
            e.Cancel = !Controller.ChangeAppointment(appointment, e.NewStart, e.NewEnd, Convert.ToInt32(e.NewResourceId));
        }

        private void SchedulerOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                Controller?.DeleteSelectedAppointments();
            }
        }

        private void OpenSelected()
        {
            // A double click opens only the first selected appointment.
            var appointment = SelectedAppointments.FirstOrDefault();
            if (appointment != null)
            {
                Controller?.OpenAppointment(appointment);
            }
        }
    }
}
