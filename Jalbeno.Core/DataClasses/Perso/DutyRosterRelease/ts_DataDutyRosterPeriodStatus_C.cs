/*
 * Serves the roster period statuses from DataObjectCache instead of a fresh load. The constructor
 * copies every cached status into the list, and GetCloseStatus searches the cache directly.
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
    /// The roster period states.
    /// </summary>
    public class ts_DataDutyRosterPeriodStatus_C : List<ts_DataDutyRosterPeriodStatus>
    {
        public ts_DataDutyRosterPeriodStatus_C()
        {
            AddRange(DataObjectCache.All<ts_DataDutyRosterPeriodStatus>());
        }

        /// <summary>
        /// With several close statuses, which one is found depends on the cache's order.
        /// </summary>
        public static ts_DataDutyRosterPeriodStatus GetCloseStatus() => DataObjectCache.All<ts_DataDutyRosterPeriodStatus>().FirstOrDefault(s => s.IsCloseStatus);
    }
}
