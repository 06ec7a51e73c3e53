using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Budget.WorkforceCostCalculation
{
    /// <summary>
    /// A performance as the workforce cost calculation sees it: its stage, start, end, length in minutes and breaks.
    /// </summary>
    public class WorkforceCostCalculationModelData
    {
        public WorkforceCostCalculationModelData(ts_DataActivity activity)
        {
            Activity = activity;
            Breaks = activity.Breaks.OrderBy(b => b.Start).ToList();
        }

        public ts_DataActivity Activity { get; }

        public string Title => Activity.Title;

        public DateTime Start => Activity.Start;

        public DateTime End => Activity.End;

        public ts_DataLocation Stage => Activity.Stage;

        /// <summary>
        /// Minutes from start to end.
        /// </summary>
        public int Duration => (int)(End - Start).TotalMinutes;

        public IList<ts_DataActivityBreak> Breaks { get; }

        public DateTime? FirstBreakStart => Breaks.Count > 0 ? Breaks[0].Start : (DateTime?)null;

        public int? FirstBreakDuration => Breaks.Count > 0 ? Breaks[0].Duration : (int?)null;

        public DateTime? SecondBreakStart => Breaks.Count > 1 ? Breaks[1].Start : (DateTime?)null;

        public int? SecondBreakDuration => Breaks.Count > 1 ? Breaks[1].Duration : (int?)null;
    }
}
