using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.EinsatzPlan
{
    public static class WorkingTimeModelTools
    {
        /// <summary>
        /// The day of the working cycle for the date: the cycle repeats from its start, moved by its offset.
        /// </summary>
        public static ContractPersoWorkingCycle.CycleEntry GetCycleEntry(ContractPersoWorkingCycle cycle, DateTime date)
        {
            var days = cycle.Entries.Count;
            var index = (((date.Date - cycle.StartDate.Date).Days + cycle.Offset) % days + days) % days;
            return cycle.Entries[index];
        }
    }
}
