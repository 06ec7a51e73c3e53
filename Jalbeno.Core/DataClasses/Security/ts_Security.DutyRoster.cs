/*
 * Both properties read the user's department right rows afresh on every access, keep the rows
 * whose flag is set, and turn each into its department through the object cache.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// The departments whose past or unreleased rosters the user may not read.
    /// </summary>
    public partial class ts_Security
    {
        public HashSet<ts_DataDepartment> DepartmentWithouReadPastRosterRights =>
            new HashSet<ts_DataDepartment>(UserRights().Where(r => r.NoReadPastRosters).Select(r => DataObjectCache.Get<ts_DataDepartment>(r.DepartmentId)));

        public HashSet<ts_DataDepartment> DepartmentWithoutReleasedRosterRights =>
            new HashSet<ts_DataDepartment>(UserRights().Where(r => r.NoReadUnreleasedRosters).Select(r => DataObjectCache.Get<ts_DataDepartment>(r.DepartmentId)));

        private List<ts_DataDepartmentUserRight> UserRights()
        {
            // Filters by User.Id, so User must be set before either property is read; nothing is
            // kept between calls.
            return ts_DataObject.Load<ts_DataDepartmentUserRight>(ts_evt.aktConnection, "userid = @p0", User.Id);
        }
    }
}
