using System;
using Jalbeno.DataClasses;

namespace Jalbeno.Core.History
{
    /// <summary>
    /// Notes for the history of changes.
    /// </summary>
    public interface IHistoryService
    {
        /// <summary>
        /// The note the history keeps for a change of casts on the date; null for none.
        /// </summary>
        string GetHistoryCastNote(bool hasPerformance, DateTime date, string reason, ts_Module module);
    }
}
