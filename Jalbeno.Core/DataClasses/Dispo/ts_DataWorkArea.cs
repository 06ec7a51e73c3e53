using System.Linq;
using Jalbeno.DataClasses.Perso;
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A work area (section, voice group) of a department.
    /// </summary>
    [Table("workarea", "workareaid")]
    public class ts_DataWorkArea : ts_DataObject
    {
        public int WorkAreaId { get; set; }
        public int DepartmentId { get; set; }
        public string Name { get; set; }
        public int Sort { get; set; }

        public ts_DataDepartment Department => Load<ts_DataDepartment>(null, "departmentid = @p0", DepartmentId).FirstOrDefault();

        public override bool Equals(object obj) => obj is ts_DataWorkArea other && other.WorkAreaId == WorkAreaId;

        public override int GetHashCode() => WorkAreaId;

        public override string ToString() => Name;

        public string ShortName { get; set; }

        /// <summary>
        /// The roles of the same category are cast from the work area.
        /// </summary>
        public int? QualificationCategory { get; set; }
    }
}
