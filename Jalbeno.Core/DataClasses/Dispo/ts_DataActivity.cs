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
    /// An activity (rehearsal, performance, duty) of a production on a stage.
    /// </summary>
    [Table("ts_activity", "activityid")]
    public class ts_DataActivity : ts_DataObject
    {
        public int ActivityId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int ActivityTypeId { get; set; }

        public int? StageId { get; set; }

        public int? ProductionId { get; set; }

        public int ActivityStatusType { get; set; }

        public Zeitraum Period => new Zeitraum(StartDate, EndDate);

        public Date Date2 => Date.FromDateTime(StartDate);

        public ts_DataActivityType ActivityType => DataObjectCache.Get<ts_DataActivityType>(ActivityTypeId);

        public ts_DataStage Stage => StageId.HasValue ? DataObjectCache.Get<ts_DataStage>(StageId.Value) : new ts_DataStage();

        public ts_DataProduction Production => ProductionId.HasValue ? DataObjectCache.Get<ts_DataProduction>(ProductionId.Value) : null;

        public string ProductionCode => Production?.Code;

        public ts_DataActivityStatus ActivityStatus => new ts_DataActivityStatus((ts_AuffStatus)ActivityStatusType);

        public IList<ts_DataTechnicalJob> TechnicalJobs => DataObjectCache.All<ts_DataTechnicalJob>().Where(j => j.ActivityId == ActivityId).ToList();

        /// <summary>
        /// "times" gives the start and end time, "stage.shortname" the stage, e.g. "times stage.shortname".
        /// </summary>
        public string ToString(string format)
        {
            return format.Replace("times", Period.ToString("HH:mm")).Replace("stage.shortname", Stage.ShortName ?? string.Empty).Trim();
        }
    }
}
