/*
 * Carries one status transition for a job: source and target status, copy target, mailing list,
 * head-of-department flag and a number of passed days. It implements the workflow interface that
 * the release service reads. Its IDataClass members are no-ops: it is never new or dirty, and
 * RejectChanges does nothing.
 */
using Common.Logging;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using System.Xml.Serialization;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Mailing;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Mail;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Validation;

namespace Jalbeno.Perso.DutyRosterRelease
{
    public class SetDutyRosterPeriodStatusJobWorkflow : IDataClass, IDutyRosterReleaseWorkflow
    {
        public int NumberOfPassedDays { get; set; }

        public ts_DataDutyRosterPeriodStatus FromStatus { get; set; }

        public ts_DataDutyRosterPeriodStatus ToStatus { get; set; }

        public bool NotifyHeadOfDepartment { get; set; }

        public ts_DataRosterType CopyDutyRosterTarget { get; set; }
        public ts_DataMailingList MailingList { get; set; }

        /// <summary>
        /// Stores nothing and always reports success with a null message. Delete likewise always
        /// returns true.
        /// </summary>
        public bool Save(out string message)
        {
            message = null;
            return true;
        }

        public bool IsNew => false;

        public bool IsDirty => false;

        public bool Delete()
        {
            return true;
        }

        public void RejectChanges()
        {
        }
    }
}
