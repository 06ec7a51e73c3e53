using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A kind of role (actor, director, extra ...) and the category group it counts in.
    /// </summary>
    [Table("ts_roletype", "roletypeid")]
    public class ts_DataRoleType : ts_DataObject
    {
        [Flags]
        public enum RoleTypeCategoryGroups
        {
            None = 0,
            Schauspiel = 1,
            Cast = Schauspiel,
            Regie = 2,
            Leading = Regie,
            Statisterie = 4,
            Guest = Schauspiel | Regie | Statisterie
        }

        public int RoleTypeId { get; set; }
        public string Name { get; set; }
        public RoleTypeCategoryGroups MainTypeCategoryArea { get; set; }

        public override bool Equals(object obj) => obj is ts_DataRoleType other && other.RoleTypeId == RoleTypeId;

        public override int GetHashCode() => RoleTypeId;

        public override string ToString() => Name;
    }
}
