using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.DataModel
{
    /// <summary>
    /// Who can play a role: the repertoire entries of the role with their persons.
    /// </summary>
    public class CastRepertoire
    {
        public ts_DataPerson Person { get; set; }

        public ts_DataRole Role { get; set; }

        public static IList<CastRepertoire> GetRepertoireByRole(ts_DataRole role)
        {
            return ts_DataObject.Load<ts_DataCastRepertoire>(null, "roleid = @p0", role.RoleId)
                                .Select(r => new CastRepertoire { Role = role, Person = ts_DataObject.Load<ts_DataPerson>(null, "personid = @p0", r.PersonId).FirstOrDefault() })
                                .ToList();
        }
    }
}
