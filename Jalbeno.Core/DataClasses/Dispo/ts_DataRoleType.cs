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

        /// <summary>
        /// A role type of a department groups its work areas, WorkAreaIds listing their ids, e.g. "1,2".
        /// </summary>
        public int? DepartmentId { get; set; }
        public string WorkAreaIds { get; set; }

        public IList<ts_DataWorkArea> WorkAreas => (WorkAreaIds ?? string.Empty).Split(',').Where(s => int.TryParse(s, out _))
                                                                                 .Select(s => DataObjectCache.Get<ts_DataWorkArea>(int.Parse(s))).Where(w => w != null).ToList();

        public override bool Equals(object obj) => obj is ts_DataRoleType other && other.RoleTypeId == RoleTypeId;

        public override int GetHashCode() => RoleTypeId;

        public override string ToString() => Name;
    }
}
