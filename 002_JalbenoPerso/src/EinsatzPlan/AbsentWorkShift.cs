/*
 * A roster shift that stands for an absence rather than for work. It has no start, end or period,
 * no working minutes, and a fixed Früh shift. Subclasses supply the absence type and the app
 * status, and the display text and colours are taken from that type.
 */
using System;
using System.Drawing;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// An absence shown in a roster day: no period, its absence type as the shift type.
    /// </summary>
    public abstract class AbsentWorkShift : IWorkShift
    {
        protected AbsentWorkShift(Date date)
        {
            Date = date;
        }

        public ts_Schicht Shift => ts_Schicht.Früh;

        public Date Date { get; }

        public DateTime? Start => null;

        public DateTime? End => null;

        public Zeitraum? Period => null;

        public abstract ts_DataAZTypen ShiftType { get; }

        public virtual string Note => string.Empty;

        public bool IsAbsenceType => true;

        public ts_DataAZTypen AbsentShift => ShiftType;

        public int WorkingMinutes => 0;

        public abstract eAppStatus AppStatus { get; }

        public string DisplayString => ShiftType?.ShortCut ?? string.Empty;

        /// <summary>
        /// Without an absence type, the default BackAndForeColor is used.
        /// </summary>
        public BackAndForeColor Colors => ShiftType == null ? new BackAndForeColor() : new BackAndForeColor(ShiftType.BackColor, ShiftType.ForeColor);

        public BackAndForeColor NoteColors => new BackAndForeColor();

        public FontStyle FontStyle => FontStyle.Italic;

        /// <summary>
        /// The contract and the layout are not used, so printing shows the same colours as the
        /// screen.
        /// </summary>
        public BackAndForeColor GetPrintColor(ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout)
        {
            return Colors;
        }
    }
}
