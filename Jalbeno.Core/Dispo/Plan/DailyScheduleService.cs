using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Plan
{
    public class DailyScheduleService : IDailyScheduleService
    {
        /// <summary>
        /// One tab-separated line per activity of the days: id, date, times, type, production, location, cast. With
        /// owner groups in the schedule's settings, only their activities (and the given one).
        /// </summary>
        public string CreateDocument(ts_DataActivity activity, DailySchedulePlanConfiguration configuration)
        {
            var period = new Zeitraum(configuration.Date.Date, configuration.Date.Date.AddDays(configuration.Days).AddTicks(-1));
            var groups = TreeViewHelper.GetGroupsByNames(configuration.DailySchedule?.DailyScheduleSettings.OwnerGroups)?.Select(g => (int?)g.OwnerGroupId).ToList();
            var lines = new ts_DataActivity_C(ts_evt.aktConnection, period)
                .Where(a => groups == null || groups.Contains(a.OwnerGroupId) || a.ActivityId == activity.ActivityId)
                .Select(a => string.Join("\t", a.ActivityId, a.Date.ToString("d"), a.Start.ToString("t") + "-" + a.End.ToString("t"), a.ActivityType?.Name,
                                         a.Production?.Name, a.Location?.Name, string.Join(", ", a.GetCastWithoutCanceled().Select(c => c.Person.LastName))));
            return string.Join("\n", lines);
        }
    }
}
