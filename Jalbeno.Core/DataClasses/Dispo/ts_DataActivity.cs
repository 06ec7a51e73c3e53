using System;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An activity (performance, rehearsal) of a production at a time.
    /// </summary>
    [Table("activity", "activityid")]
    public class ts_DataActivity : ts_DataObject
    {
        public int ActivityId { get; set; }
        public int? ProductionId { get; set; }
        public int ActivityTypeId { get; set; }
        public DateTime Start { get; set; }
        public DateTime EndTime { get; set; }
        public string Title { get; set; }
        public bool IsCanceled { get; set; }

        public DateTime Date => Start.Date;

        public Zeitraum Period => new Zeitraum(Start, EndTime);

        public ts_DataProduction Production => ProductionId.HasValue ? Load<ts_DataProduction>(null, "productionid = @p0", ProductionId.Value).FirstOrDefault() : null;

        public ts_DataActivityType ActivityType => Load<ts_DataActivityType>(null, "activitytypeid = @p0", ActivityTypeId).FirstOrDefault();

        public override bool Equals(object obj) => obj is ts_DataActivity other && other.ActivityId == ActivityId;

        public override int GetHashCode() => ActivityId;

        public override string ToString() => Start.ToString("g") + " " + Title;
    }
}
