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
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The casts of persons for activities in a period.
    /// </summary>
    public class ts_DataCast_C : List<ts_DataCast>
    {
        public ts_DataCast_C(TsDBA db, CastFilter filter)
        {
            var persons = filter.Persons.Select(p => p.PersonId).ToArray();
            var casts = ts_DataObject.Load<ts_DataCast>(db, "personid = any(@p0) and activityid in (select activityid from ts_activity where startdate >= @p1 and startdate < @p2)",
                                                        persons, filter.Period.Start.Date, filter.Period.End.Date.AddDays(1));
            AddRange(casts.Where(c => filter.WithCanceledCast || !c.IsCanceled)
                          .Where(c => filter.WithCanceledActivities || c.Activity.ActivityStatus.StatusType != ts_AuffStatus.Abgesagt));
        }

        public ts_DataActivity_C LoadActivities(ActivityFilter.PreLoading preLoad)
        {
            return new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(this.JoinIdString(c => c.ActivityId)));
        }
    }
}
