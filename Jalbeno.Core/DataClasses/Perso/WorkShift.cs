using System;
using System.Drawing;
using System.Reflection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// One of the three shifts of a duty roster entry; reads and writes the entry's columns of that shift.
    /// </summary>
    public class WorkShift : IWorkShift
    {
        private readonly ts_DataDutyRoster m_entry;
        private readonly PropertyInfo m_start;
        private readonly PropertyInfo m_end;
        private readonly PropertyInfo m_typeId;
        private readonly PropertyInfo m_note;

        public WorkShift(ts_DataDutyRoster entry, ts_Schicht shift)
        {
            m_entry = entry;
            Shift = shift;
            var prefix = "Shift" + (int)shift;
            m_start = typeof(ts_DataDutyRoster).GetProperty(prefix + "Start");
            m_end = typeof(ts_DataDutyRoster).GetProperty(prefix + "End");
            m_typeId = typeof(ts_DataDutyRoster).GetProperty(prefix + "TypeId");
            m_note = typeof(ts_DataDutyRoster).GetProperty(prefix + "Note");
        }

        public ts_Schicht Shift { get; }

        public ts_DataDutyRoster DataDailyEntry => m_entry;

        public Date Date => Date.FromDateTime(m_entry.Date);

        public DateTime? Start => (DateTime?)m_start.GetValue(m_entry);

        public DateTime? End => (DateTime?)m_end.GetValue(m_entry);

        /// <summary>
        /// Setting a period whose times lie on no day (the first day of the calendar, as typed times are)
        /// puts it on the entry's day; an end before the start lies on the next day.
        /// </summary>
        public Zeitraum? Period
        {
            get => Start.HasValue && End.HasValue ? new Zeitraum(Start.Value, End.Value) : (Zeitraum?)null;
            set
            {
                if (value == null)
                {
                    m_start.SetValue(m_entry, null);
                    m_end.SetValue(m_entry, null);
                    return;
                }
                var start = value.Value.Start;
                var end = value.Value.End;
                if (start.Date == DateTime.MinValue.Date)
                {
                    start = m_entry.Date.Date + start.TimeOfDay;
                    end = m_entry.Date.Date + end.TimeOfDay;
                    if (end <= start)
                    {
                        end = end.AddDays(1);
                    }
                }
                m_start.SetValue(m_entry, (DateTime?)start);
                m_end.SetValue(m_entry, (DateTime?)end);
            }
        }

        public ts_DataAZTypen ShiftType
        {
            get
            {
                var id = (int?)m_typeId.GetValue(m_entry);
                return id.HasValue ? ts_DataAZTypen_C.GetById(id.Value) : null;
            }
            set => m_typeId.SetValue(m_entry, value?.ShiftTypeId);
        }

        public string Note
        {
            get => (string)m_note.GetValue(m_entry) ?? string.Empty;
            set => m_note.SetValue(m_entry, string.IsNullOrEmpty(value) ? null : value);
        }

        public bool IsAbsenceType => ShiftType?.IsAbsence == true;

        /// <summary>
        /// The absence shift type, null for a work shift.
        /// </summary>
        public ts_DataAZTypen AbsentShift => IsAbsenceType ? ShiftType : null;

        /// <summary>
        /// The paid minutes of the shift's period (less breaks), 0 without period.
        /// </summary>
        public int WorkingMinutes => Period.HasValue && !IsAbsenceType ? m_entry.GetPaidMinutes(Period.Value) : 0;

        /// <summary>
        /// "08:00-16:00" and the shift type's shortcut, or the shortcut alone.
        /// </summary>
        public string DisplayString
        {
            get
            {
                var text = Period.HasValue ? Period.Value.Start.ToString("HH:mm") + "-" + Period.Value.End.ToString("HH:mm") : string.Empty;
                var code = ShiftType?.ShortCut ?? string.Empty;
                return (text + " " + code).Trim();
            }
        }

        public BackAndForeColor Colors => ShiftType == null ? new BackAndForeColor() : new BackAndForeColor(ShiftType.BackColor, ShiftType.ForeColor);

        /// <summary>
        /// Deleted once the shift holds nothing.
        /// </summary>
        public eAppStatus AppStatus => Period.HasValue || ShiftType != null ? eAppStatus.AppStatusActive : eAppStatus.AppStatusDeleted;

        public BackAndForeColor NoteColors => new BackAndForeColor();

        public FontStyle FontStyle => IsAbsenceType ? FontStyle.Italic : FontStyle.Regular;

        public BackAndForeColor GetPrintColor(ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout)
        {
            return Colors;
        }

        public bool IsEmpty => !Period.HasValue && ShiftType == null && string.IsNullOrEmpty(Note);

        public override string ToString() => DisplayString;

        public void ClearShift()
        {
            Period = null;
            ShiftType = null;
            Note = null;
        }

        /// <summary>
        /// True when the other shift has the same period and shift type.
        /// </summary>
        public bool ComparePeriodAndShift(WorkShift other)
        {
            return other != null && Start == other.Start && End == other.End && ShiftType == other.ShiftType;
        }
    }
}
