/*
 * Calls SetPeriodStatus with no expected current statuses, which skips that check so a week in any
 * status can change if a workflow allows it.
 */
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.DutyRosterRelease
{
    public static class DutyRosterReleaseServiceExtensions
    {
        public static OperationResult SetPeriodStatus(this IDutyRosterReleaseService service, ts_DataDepartment department, Zeitraum period, ts_DataDutyRosterPeriodStatus status)
        {
            return service.SetPeriodStatus(department, period, status, null);
        }
    }
}
