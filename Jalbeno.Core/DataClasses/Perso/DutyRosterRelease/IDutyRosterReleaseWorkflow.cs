using Jalbeno.DataClasses.Kontakt;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>
    /// A step of roster release: from one status to another, with whom to notify and where to copy the roster.
    /// </summary>
    public interface IDutyRosterReleaseWorkflow
    {
        ts_DataDutyRosterPeriodStatus FromStatus { get; }

        ts_DataDutyRosterPeriodStatus ToStatus { get; }

        bool NotifyHeadOfDepartment { get; }

        ts_DataRosterType CopyDutyRosterTarget { get; }

        ts_DataMailingList MailingList { get; }
    }
}
