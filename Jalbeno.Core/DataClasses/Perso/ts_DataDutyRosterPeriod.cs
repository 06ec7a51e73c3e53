/*
 * Holds one stored roster period of a department. Period reads and writes StartDate and EndDate as
 * a single Zeitraum. Status resolves StatusId through DataObjectCache rather than through a
 * database query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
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
    /// The status of a department's roster for a period (a week).
    /// </summary>
    [Table("ts_dutyrosterperiod", "dutyrosterperiodid")]
    public class ts_DataDutyRosterPeriod : ts_DataObject
    {
        public int DutyRosterPeriodId { get; set; }

        public int DepartmentId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int? StatusId { get; set; }

        public Zeitraum Period
        {
            get => new Zeitraum(StartDate, EndDate);
            set
            {
                StartDate = value.Start;
                EndDate = value.End;
            }
        }

        public Jalbeno.DataClasses.Perso.DutyRosterRelease.ts_DataDutyRosterPeriodStatus Status
        {
            // A null StatusId gives null without touching the cache. Assigning a null status
            // clears StatusId.
            get => StatusId.HasValue ? DataObjectCache.Get<Jalbeno.DataClasses.Perso.DutyRosterRelease.ts_DataDutyRosterPeriodStatus>(StatusId.Value) : null;
            set => StatusId = value?.StatusId;
        }
    }
}
