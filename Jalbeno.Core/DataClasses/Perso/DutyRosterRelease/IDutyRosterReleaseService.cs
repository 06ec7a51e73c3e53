using System.Collections.Generic;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>
    /// Release of duty rosters: the status of a department's roster periods, week by week.
    /// </summary>
    public interface IDutyRosterReleaseService
    {
        IEnumerable<ts_DataDutyRosterPeriodStatus> GetAvailableStatusForCurrentUser(ts_DataDepartment department, ts_DataDutyRosterPeriodStatus currentStatus);

        OperationResult SetPeriodStatus(ts_DataDepartment department, Zeitraum period, ts_DataDutyRosterPeriodStatus status, IList<ts_DataDutyRosterPeriodStatus> expectedCurrentStatus);

        Dictionary<Zeitraum, ts_DataDutyRosterPeriodStatus> GetDutyRosterPeriodStatus(ts_DataDepartment department, Zeitraum period);
    }
}
