/*
 * Gets, creates and deletes activities for the Dispo calendar. Reads go through the shared data
 * cache by primary key. A new activity is built in memory only: its season is looked up by date,
 * and nothing is saved until the caller saves it.
 */
using System;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;

namespace Jalbeno.Dispo.Activities
{
    public class ActivityService : IActivityService
    {
        public ts_DataActivity GetActivity(int activityId)
        {
            // Read from the cache, which avoids a query when the activity is already held there.
            return ts_evt.DataCache.GetDataByPK<ts_DataActivity_C, ts_DataActivity>(activityId);
        }

        /// <summary>
        /// The new activity lies in the season of its start.
        /// </summary>
        public ts_DataActivity GetNewActivity(DateTime start, ts_DataLocation location)
        {
            // Finds the season whose dates cover the start day; with none, SeasonId stays null.
            var season = new ts_DataQuery().Add("startdate <= {0} and enddate >= {0}", start.Date).Load<ts_DataSeason>(ts_evt.aktConnection).FirstOrDefault();
            // Start and end are the same moment, so the activity has zero length until the caller
            // sets an end.
            return new ts_DataActivity { Start = start, End = start, LocationId = location?.LocationId, SeasonId = season?.SeasonId };
        }

        public OperationResult DeleteActivity(ts_DataActivity activity)
        {
            // the casts go with the activity (on delete cascade)
            activity.Delete();
            // Success is reported once Delete returns; an exception from Delete reaches the
            // caller.
            return OperationResult.Succeeded();
        }
    }
}
