using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A day of a contract in a duty roster: its shifts and working time.
    /// </summary>
    public interface IDataDienstplanEintrag
    {
        ts_DataContract Contract { get; }

        DateTime Date { get; }

        Date Date2 { get; }

        IList<IWorkShift> Shifts { get; }

        int WorkingMinutesWithPaidOffWorkingMinutes { get; }

        int OtherWorkingMinutes { get; }

        bool HasArbeitszeit();

        bool ContainsFormula(ts_DataTimeAccount.eFormula formula);

        IList<Zeitraum> GetPeriods();

        IList<ts_DataDutyRoster.WorkTimeBlock> GetWorkBlocks();

        IEnumerable<IWorkShift> GetWorkShifts();

        IList<IWorkShift> GetAbsenceShifts();
    }
}
