/*
 * A release workflow row that stores only ids and turns them into objects through DataObjectCache
 * on every access, which is how it serves as an IDutyRosterReleaseWorkflow. Each optional
 * reference is a nullable id, and a missing id yields a null object.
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
    /// A step of a release model: from one status to another for a user group, with its copy and mail options.
    /// </summary>
    [Table("ts_dutyrosterreleaseworkflow", "workflowid")]
    public class ts_DataDutyRosterReleaseWorkflow : ts_DataObject, IDutyRosterReleaseWorkflow
    {
        public int WorkflowId { get; set; }

        public int ReleaseModelId { get; set; }

        /// <summary>
        /// Null means the step starts from no status, and FromStatus is then null.
        /// </summary>
        public int? FromStatusId { get; set; }

        public int ToStatusId { get; set; }

        /// <summary>
        /// Null or empty opens the step to every user group; otherwise
        /// ts_DataDutyRosterReleaseWorkflow_C matches it ignoring case.
        /// </summary>
        public string UserGroup { get; set; }

        public bool NotifyHeadOfDepartment { get; set; }

        public int? CopyDutyRosterTargetId { get; set; }

        public int? MailingListId { get; set; }

        public ts_DataDutyRosterPeriodStatus FromStatus => FromStatusId.HasValue ? DataObjectCache.Get<ts_DataDutyRosterPeriodStatus>(FromStatusId.Value) : null;

        /// <summary>
        /// ToStatusId is not nullable, so the lookup always runs.
        /// </summary>
        public ts_DataDutyRosterPeriodStatus ToStatus => DataObjectCache.Get<ts_DataDutyRosterPeriodStatus>(ToStatusId);

        public ts_DataRosterType CopyDutyRosterTarget => CopyDutyRosterTargetId.HasValue ? DataObjectCache.Get<ts_DataRosterType>(CopyDutyRosterTargetId.Value) : null;

        public Jalbeno.DataClasses.Kontakt.ts_DataMailingList MailingList => MailingListId.HasValue ? DataObjectCache.Get<Jalbeno.DataClasses.Kontakt.ts_DataMailingList>(MailingListId.Value) : null;
    }
}
