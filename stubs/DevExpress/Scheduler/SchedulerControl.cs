// Stand-in for DevExpress.XtraScheduler.SchedulerControl (DevExpress is not served): a timeline on plain Windows
// Forms, one row per resource, one column per day from Start, scrolling; a click selects a day cell or an appointment,
// dragging an appointment moves it, dragging its right edge resizes it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraScheduler
{
    /// <summary>
    /// There is only this day-per-column timeline, whereas the DevExpress SchedulerControl has day,
    /// week, month and timeline views with their own scales.
    /// </summary>
    public class SchedulerControl : Panel
    {
        private Appointment m_dragged;
        private bool m_resizing;
        private Point m_dragStart;

        public SchedulerControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            AutoScroll = true;
        }

        public DateTime Start { get; set; } = DateTime.Today;

        public int DayCount { get; set; } = 31;

        public int ResourceColumnWidth { get; set; } = 150;

        public int ColumnWidth { get; set; } = 30;

        public int RowHeight { get; set; } = 22;

        public List<Resource> Resources { get; } = new List<Resource>();

        public List<Appointment> Appointments { get; } = new List<Appointment>();

        public TimeInterval SelectedInterval { get; private set; } = new TimeInterval(DateTime.Today, DateTime.Today.AddDays(1));

        public Resource SelectedResource { get; private set; }

        public List<Appointment> SelectedAppointments { get; } = new List<Appointment>();

        public event EventHandler SelectionChanged;

        public event EventHandler<AppointmentChangedEventArgs> AppointmentChanging;

        public event EventHandler AppointmentDoubleClick;

        public void SelectInterval(DateTime start, DateTime end, Resource resource)
        {
            SelectedInterval = new TimeInterval(start, end);
            SelectedResource = resource;
            SelectedAppointments.Clear();
            SelectedAppointments.AddRange(Appointments.Where(a => Equals(a.ResourceId, resource?.Id) && a.Start < end && start < a.End));
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        public void RefreshData()
        {
            SelectedAppointments.RemoveAll(a => !Appointments.Contains(a));
            AutoScrollMinSize = new Size(ResourceColumnWidth + DayCount * ColumnWidth, RowHeight * (Resources.Count + 1));
            Invalidate();
        }

        /// <summary>
        /// Scrolls the day to the left edge.
        /// </summary>
        public void ScrollToDay(DateTime day)
        {
            AutoScrollPosition = new Point(Math.Max(0, (int)(day.Date - Start).TotalDays * ColumnWidth), -AutoScrollPosition.Y);
            Invalidate();
        }

        private Point Content(Point point) => new Point(point.X < ResourceColumnWidth ? point.X : point.X - AutoScrollPosition.X, point.Y - AutoScrollPosition.Y);

        private Rectangle Bounds(Appointment appointment)
        {
            var row = Resources.FindIndex(r => Equals(r.Id, appointment.ResourceId));
            var x = ResourceColumnWidth + (int)((appointment.Start - Start).TotalDays * ColumnWidth);
            var width = (int)((appointment.End - appointment.Start).TotalDays * ColumnWidth);
            return new Rectangle(x, RowHeight * (row + 1) + 2, Math.Max(width, 4), RowHeight - 4);
        }

        private Appointment AppointmentAt(Point point) => Appointments.LastOrDefault(a => Bounds(a).Contains(point));

        private DateTime DayAt(int x) => Start.AddDays(Math.Floor((double)(x - ResourceColumnWidth) / ColumnWidth));

        private Resource ResourceAt(int y)
        {
            var row = y / RowHeight - 1;
            return row >= 0 && row < Resources.Count ? Resources[row] : null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            for (int day = 0; day < DayCount; day++)
            {
                var x = ResourceColumnWidth + day * ColumnWidth;
                g.DrawString(Start.AddDays(day).ToString("dd"), Font, Brushes.Black, x + 4, 4);
                g.DrawLine(Pens.LightGray, x, 0, x, Height);
            }
            for (int row = 0; row < Resources.Count; row++)
            {
                g.DrawLine(Pens.LightGray, 0, RowHeight * (row + 1), AutoScrollMinSize.Width, RowHeight * (row + 1));
            }
            if (SelectedResource != null)
            {
                var row = Resources.IndexOf(SelectedResource);
                var x = ResourceColumnWidth + (int)((SelectedInterval.Start - Start).TotalDays * ColumnWidth);
                g.FillRectangle(Brushes.LightBlue, x, RowHeight * (row + 1), (int)((SelectedInterval.End - SelectedInterval.Start).TotalDays * ColumnWidth), RowHeight);
            }
            foreach (var appointment in Appointments)
            {
                var bounds = Bounds(appointment);
                using (var brush = new SolidBrush(appointment.BackColor.IsEmpty ? Color.LightSteelBlue : appointment.BackColor))
                {
                    g.FillRectangle(brush, bounds);
                }
                g.DrawRectangle(SelectedAppointments.Contains(appointment) ? Pens.Blue : Pens.Gray, bounds);
                g.DrawString(appointment.Subject, Font, Brushes.Black, bounds);
            }
            // The resource column stays in place when the days scroll.
            g.ResetTransform();
            g.TranslateTransform(0, AutoScrollPosition.Y);
            using (var brush = new SolidBrush(BackColor))
            {
                g.FillRectangle(brush, 0, 0, ResourceColumnWidth, RowHeight);
            }
            for (int row = 0; row < Resources.Count; row++)
            {
                var y = RowHeight * (row + 1);
                using (var brush = new SolidBrush(Resources[row].Color.IsEmpty ? Color.WhiteSmoke : Resources[row].Color))
                {
                    g.FillRectangle(brush, 0, y, ResourceColumnWidth, RowHeight);
                }
                g.DrawString(Resources[row].Caption, Font, Brushes.Black, 2, y + 4);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A click selects at most one appointment, and Ctrl does not add to the selection as
            // it does in DevExpress.
            Focus();
            var location = Content(e.Location);
            var resource = ResourceAt(location.Y);
            var appointment = AppointmentAt(location);
            if (appointment != null)
            {
                SelectedInterval = new TimeInterval(appointment.Start, appointment.End);
                SelectedResource = resource;
                SelectedAppointments.Clear();
                SelectedAppointments.Add(appointment);
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                if (e.Button == MouseButtons.Left && !appointment.ReadOnly)
                {
                    m_dragged = appointment;
                    // Only the right edge stretches here, whereas DevExpress lets either end of an
                    // appointment be dragged.
                    m_resizing = location.X >= Bounds(appointment).Right - 4;
                    m_dragStart = location;
                }
                Invalidate();
                return;
            }
            var day = DayAt(location.X);
            SelectInterval(day, day.AddDays(1), resource);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (m_dragged == null)
            {
                return;
            }
            var location = Content(e.Location);
            // Nothing moves on screen during the drag, and the move is snapped to whole days on
            // release, unlike DevExpress, where the appointment follows the mouse.
            var days = (int)Math.Round((double)(location.X - m_dragStart.X) / ColumnWidth);
            var args = new AppointmentChangedEventArgs
            {
                Appointment = m_dragged,
                NewStart = m_resizing ? m_dragged.Start : m_dragged.Start.AddDays(days),
                NewEnd = m_dragged.End.AddDays(days),
                NewResourceId = m_resizing ? m_dragged.ResourceId : ResourceAt(location.Y)?.Id ?? m_dragged.ResourceId
            };
            m_dragged = null;
            if (days != 0 || !Equals(args.NewResourceId, args.Appointment.ResourceId))
            {
                // This only reports the change: the stub never moves or stretches the appointment
                // and never reads Cancel, so the handler has to apply NewStart, NewEnd and
                // NewResourceId, whereas DevExpress moves the appointment itself unless the drop
                // is refused.
                AppointmentChanging?.Invoke(this, args);
            }
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (AppointmentAt(Content(e.Location)) != null)
            {
                AppointmentDoubleClick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
