/*
 * Groups the plan columns of one calendar day; the time plan builds one per day of its period and
 * drops those left without columns.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Collective.DepartmentTimePlan
{
    /// <summary>
    /// The columns of one day.
    /// </summary>
    public class DayColSet
    {
        public DayColSet(DateTime day)
        {
            Day = day;
        }

        public DateTime Day { get; }

        public List<ActivityOrPeriodCol> Cols { get; } = new List<ActivityOrPeriodCol>();
    }
}
