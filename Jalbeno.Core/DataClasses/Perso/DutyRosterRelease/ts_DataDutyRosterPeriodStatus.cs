/*
 * A stored roster period status identified by StatusId, with flags that mark it read-only,
 * released or closing.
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
namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>
    /// A status of a roster period, e.g. draft, released or closed.
    /// </summary>
    [Table("ts_dutyrosterperiodstatus", "statusid")]
    public class ts_DataDutyRosterPeriodStatus : ts_DataObject
    {
        /// <summary>
        /// Key that workflows hold as FromStatusId and ToStatusId and resolve through
        /// DataObjectCache.
        /// </summary>
        public int StatusId { get; set; }

        public string Name { get; set; }

        public bool IsReadonlyStatus { get; set; }

        public bool IsReleasedStatus { get; set; }

        /// <summary>
        /// GetCloseStatus returns the first cached status with this flag, or null if none has it.
        /// </summary>
        public bool IsCloseStatus { get; set; }

        public override string ToString() => Name;
    }
}
