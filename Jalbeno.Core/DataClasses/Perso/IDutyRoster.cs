using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A stored duty roster day with its shifts.
    /// </summary>
    public interface IDutyRoster
    {
        DateTime Date { get; }

        int DutyRosterTypeId { get; }

        ts_DataRosterType DutyRosterTypes { get; }

        WorkShift GetWorkShift(ts_Schicht shift);
    }
}
