/*
 * Collects the stored roster periods of the given departments that overlap a period. It runs one
 * Load query per department and appends each result.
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
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The stored roster periods of departments that overlap a period.
    /// </summary>
    public class ts_DataDutyRosterPeriod_C : List<ts_DataDutyRosterPeriod>
    {
        public ts_DataDutyRosterPeriod_C(TsDBA db, IEnumerable<ts_DataDepartment> departments, Zeitraum period)
        {
            foreach (var department in departments)
            {
                // The overlap test compares the stored start with the period's end, and the stored
                // end with its start, on dates only. A stored week 3–9 Jan matches a period 8–20
                // Jan, since 3 Jan <= 20 Jan and 9 Jan >= 8 Jan.
                AddRange(ts_DataObject.Load<ts_DataDutyRosterPeriod>(db, "departmentid = @p0 and startdate <= @p2 and enddate >= @p1", department.DepartmentId, period.Start.Date, period.End.Date));
            }
        }
    }
}
