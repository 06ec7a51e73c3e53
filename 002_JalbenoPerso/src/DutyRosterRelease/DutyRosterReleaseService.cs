/*
 * Changes the release status of a department's duty roster period one Monday-to-Sunday week at a
 * time. SetPeriodStatus reads each week's stored status through GetDutyRosterPeriodStatus and
 * SplitInWeeks, then keeps the workflows allowed for the department's release model, the current
 * user's groups and the requested target. It saves every week, copies duties to the workflows'
 * target roster types, and finally sends a notification mail. The connection and the current user
 * both come from ts_evt. Mail settings are read through the injected settings service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public partial class DutyRosterReleaseService : IDutyRosterReleaseService
    {
        private readonly ISettingsService m_settingsService;
        private readonly ILog m_log;

        #region IDutyRosterReleaseService methods

        public DutyRosterReleaseService(ISettingsService settingsService, ILog log)
        {
            m_settingsService = settingsService;
            m_log = log;
        }

        /// <summary>
        /// Gets all available status of the duty roster release model configured for 
        /// the department of the user.
        /// </summary>
        /// <param name="department">Department of the user.</param>
        /// <param name="currentStatus">Current status of the period.</param>
        /// <returns>Collection of available status</returns>
        public IEnumerable<ts_DataDutyRosterPeriodStatus> GetAvailableStatusForCurrentUser(ts_DataDepartment department,  ts_DataDutyRosterPeriodStatus currentStatus)
        {
            // A null department or a department without a release model yields no statuses.
            if (department?.DutyRosterReleaseModel == null) return Enumerable.Empty<ts_DataDutyRosterPeriodStatus>();
            var filter = new DutyRosterReleaseWorkflowFilter
            {
                DataDutyRosterReleaseModel = department.DutyRosterReleaseModel,
                UserGroups = ts_evt.Security.User.MemberOfGroups
            };
            // Keeps only the transitions that start at currentStatus. If several workflows lead to
            // the same target status, that status appears more than once.
            return new ts_DataDutyRosterReleaseWorkflow_C(ts_evt.aktConnection, filter)
                .Where(wf => wf.FromStatus == currentStatus)
                .Select(wf => wf.ToStatus);
        }

        /// <summary>
        /// Returns PartiallySucceeded when every week already has the target status, Failed for
        /// each failed check or step, and Succeeded otherwise. All checks run before any week is
        /// saved.
        /// </summary>
        public OperationResult SetPeriodStatus(ts_DataDepartment department, Zeitraum period, ts_DataDutyRosterPeriodStatus status, [CanBeNull] IList<ts_DataDutyRosterPeriodStatus> expectedCurrentStatus)
        {
            if (department.DutyRosterReleaseModel == null)
            {
                return OperationResult.Failed(Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_NoReleaseModel);
            }

            var currentStatus = GetDutyRosterPeriodStatus(department, period);

            // The Count check stops All from being true for a period with no weeks.
            if (currentStatus.Count > 0 && currentStatus.All(p => p.Value == status))
            {
                return OperationResult.PartiallySucceeded(Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_StatusAlreadySet);
            }
            
            // With an expected list, the whole call fails if any week is neither at the target nor
            // in the list. Weeks already at the target are allowed.
            if (expectedCurrentStatus != null && currentStatus.Any(p => p.Value != status && !p.Value.EqualsAny(expectedCurrentStatus)))
            {
                return OperationResult.Failed(Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_NoExpectedStatus);
            }

            var filter = new DutyRosterReleaseWorkflowFilter
            {
                DataDutyRosterReleaseModel = department.DutyRosterReleaseModel,
                UserGroups = ts_evt.Security.User.MemberOfGroups,
                ToStatus = status
            };

            // Weeks already at the target are left out of the source states. For example, weeks
            // with statuses A, B and the target give the set {A, B}.
            var fromStatusSet = currentStatus.Select(s => s.Value).Where(s => s != status).ToHashSet();

            // After the earlier return, this set can only be empty when the period has no weeks.
            // In that case every workflow for the target qualifies. Otherwise a workflow qualifies
            // if its source is any week's current status.
            var workflows =
                new ts_DataDutyRosterReleaseWorkflow_C(ts_evt.aktConnection, filter).Where(wf => fromStatusSet.Count == 0 || fromStatusSet.Contains(wf.FromStatus)).ToList();
            if (workflows.Count == 0)
            {
                return OperationResult.Failed(Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_NoMatchingWorkflow);
            }

            // The head of department is notified if at least one qualifying workflow asks for it.
            var notifyHeadOfDepartment = workflows.Aggregate(false, (b, workflow) => b || workflow.NotifyHeadOfDepartment);
            var mailingLists =
                workflows
                    .Where(wf => wf.MailingList != null)
                    .Select(wf => wf.MailingList)
                    .ToList();

            // Each week is saved and then copied, in that order. A failure returns at once, and
            // the loop does not undo the weeks it has already handled.
            foreach (var currentStatusEntry in currentStatus)
            {
                // Save status
                try
                {
                    SetPeriodStatus(department, status, currentStatusEntry.Key);
                }
                catch (Exception e)
                {
                    m_log.Error(m => m("Save duty roster period failed."), e);
                    return OperationResult.Failed(Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_SaveOfPeriodFailed);
                }

                // Copy duty roster
                var copyTargets = workflows.Where(wf => wf.FromStatus == currentStatusEntry.Value && wf.CopyDutyRosterTarget != null).Select(wf => wf.CopyDutyRosterTarget).ToList();
                try
                {
                    CopyDuties(department, copyTargets, currentStatusEntry.Key);
                }
                catch (Exception e)
                {
                    m_log.Error(m => m("Copy duties failed."), e);
                    return OperationResult.Failed(string.Format(Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_CopyDutiesFailed, e.Message));
                }
            }

            // Mail is sent only if there is a mailing list, or if notification is requested and
            // the department has a head.
            if (mailingLists.Count > 0 || (notifyHeadOfDepartment && department.HeadOfDepartment != null))
            {
                var model = new DutyRosterReleaseModel
                {
                    SourceStates = fromStatusSet,
                    TargetState = status,
                    Period = period,
                    Department = department,
                    ChangeUser = ts_evt.Security.User.PersObject
                };
                // Send mail
                try
                {
                    SendMail(model, mailingLists, notifyHeadOfDepartment ? department.HeadOfDepartment : null);
                }
                catch (Exception e)
                {
                    m_log.Error(m => m("Send mail failed."), e);
                    return OperationResult.Failed(string.Format(Properties.Resources.DutyRosterReleaseService_SetPeriodStatus_SendMailFailed, e.Message));
                }
            }
            return OperationResult.Succeeded();
        }

        #endregion IDutyRosterReleaseService methods

        #region Private static methods

        /// <summary>
        /// Throws if the SMTP settings fail validation, and adds the joined validation errors to
        /// the message. SetPeriodStatus catches this and returns Failed. The subject and body
        /// templates come from the global settings, or from a new instance whose resource defaults
        /// apply. Both are filled from the model through the converter. Mailing lists and the head
        /// of department get separate sends.
        /// </summary>
        private void SendMail(DutyRosterReleaseModel model,List<ts_DataMailingList> mailingLists, [CanBeNull] ts_DataPerson headOfDepartment)
        {
            var mailerService = SmtpMailerService.CreateForSystemNotifications(m_settingsService);

            var result = mailerService.ValidateSettings();
            if (!result.IsValid)
            {
                throw new Exception(Properties.Resources.DutyRosterReleaseService_SendMail_NoSettingsError.AddWithSpace(result.ValidationErrors.JoinToString(" ")));
            }

            var settings = m_settingsService.GetGlobalSettingOrNew<DutyRosterReleaseMailSettings>();
            var converter = new DutyRosterReleaseConverter(model);
            var mailBody = MailerServiceExtensions.GenerateMailText(converter, settings.Body);
            var mailSubjectText = MailerServiceExtensions.GenerateMailText(converter, settings.Subject);
            if (mailingLists.Count > 0)
            {
                mailerService.SendMailTo(mailingLists, mailSubjectText, mailBody);
            }

            if (headOfDepartment != null)
            {
                var heads = new List<ts_DataPerson> { headOfDepartment };
                mailerService.SendMailTo(heads, null, null, null, mailSubjectText, mailBody);
            }
        }

        /// <summary>
        /// For one week, copies the roster type returned by GetArbeitsplan into each target roster
        /// type. An empty target list copies nothing.
        /// </summary>
        private static void CopyDuties(ts_DataDepartment department, List<ts_DataRosterType> copyTargets, Zeitraum period)
        {
            foreach (var target in copyTargets)
            {
                ts_DataDutyRoster_C.Copy(ts_evt.aktConnection, period, ts_DataRosterType_C.GetArbeitsplan(), target, department);
            }
        }

        /// <summary>
        /// Gets the <see cref="ts_DataDutyRosterPeriodStatus"/> of the period of the department.
        /// </summary>
        /// <param name="department">Department to get the status from</param>
        /// <param name="period">Period of the status</param>
        /// <returns>Mapping of the periods with the status. Maybe empty.</returns>
        public Dictionary<Zeitraum, ts_DataDutyRosterPeriodStatus> GetDutyRosterPeriodStatus(ts_DataDepartment department, Zeitraum period)
        {
            // The ToDictionary call throws if two stored periods have the same Period.
            var dutyRosterPeriods = new ts_DataDutyRosterPeriod_C(ts_evt.aktConnection, new[] { department }, period)
                .ToDictionary(p => p.Period, p => p.Status);

            // Looking up a week only finds a stored record whose period equals exactly that
            // Monday-to-Sunday week. Weeks with no record get the default value of the status
            // type.
            var result = SplitInWeeks(period).ToDictionary(p => p, p => dutyRosterPeriods.GetOrDefault(p));
            return result;
        }

        /// <summary>
        /// The weeks are whole Monday-to-Sunday weeks, so they can reach past both ends of the
        /// period. For example, a period from a Wednesday to the following Tuesday gives two weeks.
        /// The first runs from the Monday before the start, and the second ends on the Sunday after
        /// the end. Because the loop compares with &lt;=, a period ending on a Monday still gets a
        /// week starting on that Monday.
        /// </summary>
        public IEnumerable<Zeitraum> SplitInWeeks(Zeitraum period)
        {
            var startDate = period.Start.GetLastWeekday(DayOfWeek.Monday); // GetLastWeekday yiels the same DateTime if it has already the expected date
            while (startDate <= period.End)
            {
                var endDate = startDate.AddDays(6); // Start date is a monday. then the end of the week is the next sunday
                yield return new Zeitraum(startDate, endDate);
                startDate = endDate.AddDays(1); // Next monday
            }
        }

        #endregion Private static methods
    }
}
