/*
 * Supplies the current user's departments, sorted by name, and all seasons from the basic cache.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Global
{
    public partial class BasicCache
    {
        /// <summary>
        /// Runs the query on every read and is not cached. A department counts when its owner group
        /// is one of the user's groups in ts_usergroup.
        /// </summary>
        public IList<ts_DataDepartment> DepartmentOfCurrentUser =>
            ts_DataObject.Load<ts_DataDepartment>(ts_evt.aktConnection, "ownergroupid in (select ownergroupid from ts_usergroup where userid = @p0)", ts_evt.Security.User.Id)
                         .OrderBy(d => d.Name).ToList();

        /// <summary>
        /// All seasons; seasons are not limited per user here.
        /// </summary>
        public IList<ts_DataSeason> SeasonsOfCurrentUser => GetData_C<ts_DataSeason_C>(ts_BasicData.Season);
    }
}
