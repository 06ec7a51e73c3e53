/*
 * Sums the capacity offsets per activity from ts_activitypersoncapacity and keeps only the sums of
 * the activities passed in, keyed by activity id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonEmployee_C
    {
        /// <summary>
        /// The occupancy offset (percent points) of each activity from the persons appearing in it.
        /// </summary>
        public static Dictionary<int, double> GetActivityCapacityDictonary(ts_DataActivity_C activities)
        {
            var result = new Dictionary<int, double>();
            // An empty list skips the database query and returns an empty dictionary.
            if (activities.Count == 0)
            {
                return result;
            }
            // The query groups over the whole table; the filtering to the passed activities
            // happens afterwards in memory.
            var data = ts_evt.aktConnection.ExecuteQuery("select activityid, sum(capacityoffset) from ts_activitypersoncapacity group by activityid");
            // Activities without rows get no key; e.g. activities 3 and 7 with rows only for 3
            // (offsets 10 and 5) give {3: 15}.
            var ids = new HashSet<int>(activities.Select(a => a.ActivityId));
            foreach (System.Data.DataRow row in data.Rows)
            {
                var id = Convert.ToInt32(row[0]);
                if (ids.Contains(id))
                {
                    result[id] = Convert.ToDouble(row[1]);
                }
            }
            return result;
        }
    }
}
