using System;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The days of one contract in a loaded duty roster.
    /// </summary>
    public interface IDutyRosterRow
    {
        IDataDienstplanEintrag this[DateTime date] { get; }

        /// <summary>
        /// The entry of the row's day, day 0 being the period's first day.
        /// </summary>
        IDataDienstplanEintrag this[int day] { get; }

        int GetIndexOfDate(DateTime date);

        bool IsStartOfSection { get; set; }

        bool IsEndOfSection { get; set; }
    }
}
