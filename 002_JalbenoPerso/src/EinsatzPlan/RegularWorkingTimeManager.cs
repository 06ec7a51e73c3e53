using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    public static class RegularWorkingTimeManager
    {
        /// <summary>
        /// Distributes the contract's regular working time of the week (its daily minutes plus the unpaid
        /// overtime) over the days in date order: each day gets its worked minutes until the week's time is
        /// used up. Days set by hand keep theirs and count against the week. Changed days are saved.
        /// </summary>
        public static void Calculate(Zeitraum week, ts_DataContract contract, IList<ActualDebitDuty> weekData)
        {
            var remaining = week.Days.Sum(d => contract.WorkingMinutesByDate(d)) + Math.Max(0, contract.ContractType.UnpaidOvertimeMinutes);
            foreach (var day in weekData.Where(d => d.Actual.RegularWorkingTimeIsManual))
            {
                remaining -= day.Actual.RegularWorkingTimeMinutes;
            }

            foreach (var day in weekData.Where(d => !d.Actual.RegularWorkingTimeIsManual))
            {
                var regular = Math.Max(0, Math.Min(remaining, day.Actual.WorkingMinutesWithPaidOffWorkingMinutes));
                day.Actual.RegularWorkingTimeMinutes = regular;
                remaining -= regular;
            }

            foreach (var day in weekData.Where(d => d.Actual.IsDirty && (d.Actual.HasArbeitszeitTypen() || !d.Actual.IsNew)))
            {
                day.Actual.Save();
            }
        }
    }
}
