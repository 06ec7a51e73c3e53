using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.DepartmentTimePlan
{
    /// <summary>
    /// A column of the department time plan: an activity, or a day without activity.
    /// </summary>
    public class ActivityOrPeriodCol
    {
        public ActivityOrPeriodCol(ts_DataActivity activity, Zeitraum period)
        {
            Activity = activity;
            Period = period;
        }

        public ts_DataActivity Activity { get; }

        public Zeitraum Period { get; }
    }
}
