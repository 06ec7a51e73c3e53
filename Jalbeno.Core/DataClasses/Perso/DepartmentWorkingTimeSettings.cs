/*
 * Parses a semicolon-separated text of time ranges into shift begin periods and answers whether a
 * start time lies in one, and in which. Parts for which ts_DateTime.GetTimes returns null are
 * dropped, and a null text is treated as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The default periods in which a department's shifts begin, e.g. "06:00-08:00;13:00-15:00".
    /// </summary>
    public class DepartmentWorkingTimeSettings
    {
        public DepartmentWorkingTimeSettings(string defaultShiftBeginPeriods)
        {
            DefaultShiftBeginPeriods = (defaultShiftBeginPeriods ?? string.Empty).Split(';')
                                                                                 .Select(ts_DateTime.GetTimes).Where(p => p.HasValue)
                                                                                 .Select(p => new ShiftBeginPeriod(p.Value)).ToList();
        }

        public IList<ShiftBeginPeriod> DefaultShiftBeginPeriods { get; }

        public bool IsInDefaultShiftPeriod(DateTime start)
        {
            // False when no period was parsed.
            return DefaultShiftBeginPeriods.Any(p => p.Contains(start));
        }

        /// <summary>
        /// The default period the time lies in, else a period of the time alone.
        /// </summary>
        public ShiftBeginPeriod GetBackAndColorByTime(DateTime start)
        {
            // Never returns null. A time outside every default period, such as 14:30, yields a
            // zero-length period from 14:30 to 14:30 on DateTime.MinValue's date.
            return DefaultShiftBeginPeriods.FirstOrDefault(p => p.Contains(start)) ??
                   new ShiftBeginPeriod(new Zeitraum(DateTime.MinValue + start.TimeOfDay, DateTime.MinValue + start.TimeOfDay));
        }
    }
}
