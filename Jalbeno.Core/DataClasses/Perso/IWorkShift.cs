using System;
using System.Drawing;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// One shift of a duty roster day: its period, shift type and note.
    /// </summary>
    public interface IWorkShift
    {
        ts_Schicht Shift { get; }

        Date Date { get; }

        DateTime? Start { get; }

        DateTime? End { get; }

        Zeitraum? Period { get; }

        ts_DataAZTypen ShiftType { get; }

        string Note { get; }

        bool IsAbsenceType { get; }

        /// <summary>
        /// The absence shift type, null for a work shift.
        /// </summary>
        ts_DataAZTypen AbsentShift { get; }

        int WorkingMinutes { get; }

        eAppStatus AppStatus { get; }

        string DisplayString { get; }

        BackAndForeColor Colors { get; }

        BackAndForeColor NoteColors { get; }

        FontStyle FontStyle { get; }

        BackAndForeColor GetPrintColor(ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout);
    }
}
