/*
 * Loads a person's casts that are not cancelled and whose activity starts on the given calendar
 * day, and bundles them into one CastShift per activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The casts of a person on a day, one shift per activity.
    /// </summary>
    public class CastLookup
    {
        public IList<CastShift> GetCast(ts_DataPerson person, DateTime date)
        {
            var casts = ts_DataObject.Load<ts_DataCast>(ts_evt.aktConnection, "personid = @p0 and not iscanceled and activityid in (select activityid from ts_activity where startdate >= @p1 and startdate < @p2)",
                                                        person.PersonId, date.Date, date.Date.AddDays(1));
            // Casts sharing an ActivityId become one shift holding all of them, with the activity
            // read from the group's first cast; no matching casts give an empty list.
            return casts.GroupBy(c => c.ActivityId).Select(g =>
            {
                var shift = new CastShift(person, g.First().Activity);
                shift.Casts.AddRange(g);
                return shift;
            }).ToList();
        }
    }
}
