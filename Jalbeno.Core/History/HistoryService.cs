using System;
using Jalbeno.DataClasses;

namespace Jalbeno.Core.History
{
    /// <summary>
    /// The history of changes belongs to another part of the program: it keeps no note here.
    /// </summary>
    public class HistoryService : IHistoryService
    {
        public string GetHistoryCastNote(bool hasPerformance, DateTime date, string reason, ts_Module module)
        {
            return null;
        }
    }
}
