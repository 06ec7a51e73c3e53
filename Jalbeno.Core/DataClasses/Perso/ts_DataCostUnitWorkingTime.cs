/*
 * A span of one roster entry's shift booked either to a cost unit or to an activity's technical
 * job, stored in ts_costunitworkingtime; the nullable ids choose the target, and CostUnit and
 * Period are derived on read.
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
    /// Working time of a duty roster day booked to a cost unit or to the job of an activity.
    /// </summary>
    [Table("ts_costunitworkingtime", "costunitworkingtimeid")]
    public class ts_DataCostUnitWorkingTime : ts_DataObject
    {
        public int CostUnitWorkingTimeId { get; set; }

        public int DutyRosterId { get; set; }

        /// <summary>
        /// Which of the entry's three shifts the time belongs to.
        /// </summary>
        public ts_Schicht Shift { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Set on its own; nothing here derives it from StartDate and EndDate.
        /// </summary>
        public int Minutes { get; set; }

        public int? CostUnitId { get; set; }

        public int? ActivityId { get; set; }

        public int? TechnicalJobId { get; set; }

        public ts_DataCostUnit CostUnit => CostUnitId.HasValue ? DataObjectCache.Get<ts_DataCostUnit>(CostUnitId.Value) : null;

        /// <summary>
        /// Builds a new Zeitraum from the two dates on each read.
        /// </summary>
        public Zeitraum Period => new Zeitraum(StartDate, EndDate);
    }
}
