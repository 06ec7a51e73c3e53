/*
 * Criteria read by ts_DataDutyRosterReleaseWorkflow_C when it loads workflows.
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
    /// Selects the workflows of a release model.
    /// </summary>
    public class DutyRosterReleaseWorkflowFilter
    {
        /// <summary>
        /// Must be set, since its ReleaseModelId selects the workflows.
        /// </summary>
        public ts_DataDutyRosterReleaseModel DataDutyRosterReleaseModel { get; set; }

        /// <summary>
        /// Null counts as no groups, which leaves only workflows open to all; names are compared
        /// ignoring case.
        /// </summary>
        public IEnumerable<string> UserGroups { get; set; }

        /// <summary>
        /// Null lets workflows to any status through.
        /// </summary>
        public ts_DataDutyRosterPeriodStatus ToStatus { get; set; }
    }
}
