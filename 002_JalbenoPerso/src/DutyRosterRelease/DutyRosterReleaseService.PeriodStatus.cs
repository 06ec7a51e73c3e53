using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.DutyRosterRelease
{
    public partial class DutyRosterReleaseService
    {
        /// <summary>
        /// Stores the status of the department's roster for the week, in its period row if there is one.
        /// </summary>
        private static void SetPeriodStatus(ts_DataDepartment department, ts_DataDutyRosterPeriodStatus status, Zeitraum week)
        {
            var period = ts_DataObject.Load<ts_DataDutyRosterPeriod>(ts_evt.aktConnection, "departmentid = @p0 and startdate = @p1 and enddate = @p2",
                                                                     department.DepartmentId, week.Start.Date, week.End.Date).FirstOrDefault()
                         ?? new ts_DataDutyRosterPeriod { DepartmentId = department.DepartmentId, Period = week };
            period.Status = status;
            period.Save();
        }
    }
}
