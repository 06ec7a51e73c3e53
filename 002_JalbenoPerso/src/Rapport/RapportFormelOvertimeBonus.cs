using System;
using System.Linq;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.Rapport
{
    public static class RapportFormelOvertimeBonus
    {
        /// <summary>
        /// Minutes worked on the day beyond the settings' threshold.
        /// </summary>
        public static double GetDailyTime(IDataDienstplanEintrag entry, DailyOvertimeSettings settings)
        {
            var minutes = entry.GetPeriods().Sum(p => p.GetTimeSpan().TotalMinutes);
            return settings == null ? 0 : Math.Max(0, minutes - settings.ThresholdMinutes);
        }
    }
}
