using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// The person a user is, and the groups (database roles) the user's login is a member of.
    /// </summary>
    public partial class ts_DataUser
    {
        public int? PersonId { get; set; }

        public ts_DataPerson PersObject => PersonId.HasValue ? DataObjectCache.Get<ts_DataPerson>(PersonId.Value) : null;

        public IList<string> MemberOfGroups =>
            ts_evt.aktConnection.ExecuteQuery("select r.rolname from pg_roles r where pg_has_role(@p0, r.oid, 'member')", Login)
                  .Rows.Cast<DataRow>().Select(r => (string)r[0]).ToList();
    }
}
