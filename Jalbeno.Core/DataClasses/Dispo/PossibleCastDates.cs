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
    /// Finds the activities that persons of the basic cast are not yet cast for.
    /// </summary>
    public static class PossibleCastDates
    {
        /// <summary>
        /// The activities in the period of productions whose basic cast holds the persons and that do not
        /// cast them; productions and activity types, when given, limit them.
        /// </summary>
        public static IList<PossibleCastDate> GetPossibleCastDate(IList<ts_DataPerson> persons, Zeitraum period,
            IList<ts_DataProduction> productions, IList<ts_DataActivityType> activityTypes)
        {
            var personIds = persons.Select(p => p.PersonId).ToArray();
            var basicCasts = ts_DataObject.Load<ts_DataBasicCast>(ts_evt.aktConnection, "personid = any(@p0)", personIds);
            var activities = ts_DataObject.Load<ts_DataActivity>(ts_evt.aktConnection, "startdate >= @p0 and startdate < @p1", period.Start.Date, period.End.Date.AddDays(1))
                                          .Select(DataObjectCache.Merge).ToList();
            var casts = ts_DataObject.Load<ts_DataCast>(ts_evt.aktConnection, "personid = any(@p0)", personIds);
            var result = new List<PossibleCastDate>();
            foreach (var basicCast in basicCasts)
            {
                foreach (var activity in activities.Where(a => a.ProductionId == basicCast.ProductionId))
                {
                    if ((productions != null && !productions.Contains(activity.Production)) ||
                        (activityTypes != null && !activityTypes.Contains(activity.ActivityType)) ||
                        casts.Any(c => c.PersonId == basicCast.PersonId && c.ActivityId == activity.ActivityId))
                    {
                        continue;
                    }
                    result.Add(new PossibleCastDate { Person = basicCast.Person, Activity = activity, Description = activity.Production?.Name });
                }
            }
            return result;
        }
    }
}
