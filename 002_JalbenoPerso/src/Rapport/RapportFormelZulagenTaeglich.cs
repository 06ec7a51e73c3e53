using System;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// Daily bonus values of a duty roster day, from its work periods.
    /// </summary>
    public static class RapportFormelZulagenTaeglich
    {
        /// <summary>
        /// Minutes of work inside the daily window of the settings.
        /// </summary>
        public static double GetTimeBonus(IDataDienstplanEintrag entry, BonusTimeSettings settings)
        {
            var window = new Zeitraum(entry.Date.Date.AddMinutes(settings.StartMinute), entry.Date.Date.AddMinutes(settings.EndMinute));
            return entry.GetPeriods().Sum(p => p.OverlapsMinutesWith(window));
        }

        /// <summary>
        /// Minutes from the first start to the last end of work, 0 below the settings' minimum.
        /// </summary>
        public static double GetTimeBetweenStartEndOfwork(IDataDienstplanEintrag entry, TimeBetweenStartEndOfworkSettings settings)
        {
            var periods = entry.GetPeriods();
            if (periods.Count == 0)
            {
                return 0;
            }
            var minutes = (periods.Max(p => p.End) - periods.Min(p => p.Start)).TotalMinutes;
            return minutes >= settings.MinimumMinutes ? minutes : 0;
        }

        /// <summary>
        /// Minutes of work at night, from 20:00 to 06:00.
        /// </summary>
        public static double GetInkonvenien(IDataDienstplanEintrag entry, ts_DataPersoParameter parameter)
        {
            var day = entry.Date.Date;
            var nights = new[] { new Zeitraum(day.AddHours(-4), day.AddHours(6)), new Zeitraum(day.AddHours(20), day.AddHours(30)) };
            return entry.GetPeriods().Sum(p => nights.Sum(n => p.OverlapsMinutesWith(n)));
        }

        /// <summary>
        /// Minutes of work on the holidays of the settings.
        /// </summary>
        public static double WorkingOnHolydayMinutes(IDataDienstplanEintrag entry, HolidaySettings settings)
        {
            return settings.Holidays.Select(h => new Zeitraum(h.Date, h.Date.AddDays(1))).Sum(h => entry.GetPeriods().Sum(p => p.OverlapsMinutesWith(h)));
        }

        /// <summary>
        /// The bonus of a day with at least the settings' number of shifts; the worked minutes add to timeSum.
        /// </summary>
        public static double GetShiftsPerDayBonus(IDataDienstplanEintrag entry, ShiftsPerDayBonusSettings settings, bool countWorkingTime, ref double timeSum)
        {
            var periods = entry.GetPeriods();
            if (countWorkingTime)
            {
                timeSum += periods.Sum(p => p.GetTimeSpan().TotalMinutes);
            }
            return periods.Count >= settings.MinimumShifts ? settings.BonusPerDay : 0;
        }

        /// <summary>
        /// The day's value of the account that rolls its hours.
        /// </summary>
        public static double GetTBZ(IDataDienstplanEintrag entry, ts_DataTimeAccount account, ts_DataPersoParameter parameter, object settings)
        {
            return entry is ts_DataDutyRoster dutyRoster ? dutyRoster.AccountValue(account.Formula) : 0;
        }
    }
}
