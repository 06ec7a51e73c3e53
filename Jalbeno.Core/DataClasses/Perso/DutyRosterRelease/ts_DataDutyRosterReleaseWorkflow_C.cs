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
    /// The workflows of a release model that the filter lets through.
    /// </summary>
    public class ts_DataDutyRosterReleaseWorkflow_C : List<ts_DataDutyRosterReleaseWorkflow>
    {
        /// <summary>
        /// Workflows of the filter's model, for one of its user groups (or for everyone) and to its target status if one is set.
        /// </summary>
        public ts_DataDutyRosterReleaseWorkflow_C(TsDBA db, DutyRosterReleaseWorkflowFilter filter)
        {
            var groups = (filter.UserGroups ?? Enumerable.Empty<string>()).ToArray();
            AddRange(ts_DataObject.Load<ts_DataDutyRosterReleaseWorkflow>(db, "releasemodelid = @p0", filter.DataDutyRosterReleaseModel.ReleaseModelId)
                                  .Where(wf => string.IsNullOrEmpty(wf.UserGroup) || groups.Contains(wf.UserGroup, StringComparer.OrdinalIgnoreCase))
                                  .Where(wf => filter.ToStatus == null || wf.ToStatusId == filter.ToStatus.StatusId));
        }
    }
}
