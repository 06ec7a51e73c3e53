/*
 * A working-time row viewed as a task: it adds cached lookups of the activity and its job, and
 * From builds one by copying every writable public property of a plain working-time row.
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
    /// Working time of a duty roster day booked to the job of an activity (a task).
    /// </summary>
    public class ts_DataCostUnitActivityCast : ts_DataCostUnitWorkingTime
    {
        /// <summary>
        /// Null when no activity id is set; otherwise read from the cache on each access.
        /// </summary>
        public ts_DataActivity Activity => ActivityId.HasValue ? DataObjectCache.Get<ts_DataActivity>(ActivityId.Value) : null;

        public ts_DataTechnicalJob ActivityJob => TechnicalJobId.HasValue ? DataObjectCache.Get<ts_DataTechnicalJob>(TechnicalJobId.Value) : null;

        public DateTime StartWithOffset => StartDate;

        public static ts_DataCostUnitActivityCast From(ts_DataCostUnitWorkingTime time)
        {
            var cast = new ts_DataCostUnitActivityCast();
            // Copies by reflection over the base type's properties, so columns added to
            // ts_DataCostUnitWorkingTime carry over without changes here; read-only members such
            // as Period and CostUnit follow from the copied values.
            foreach (var p in typeof(ts_DataCostUnitWorkingTime).GetProperties().Where(p => p.CanWrite))
            {
                p.SetValue(cast, p.GetValue(time));
            }
            return cast;
        }
    }
}
