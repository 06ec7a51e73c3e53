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
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A work area of a department.
    /// </summary>
    [Table("ts_workarea", "workareaid")]
    public class ts_DataWorkArea : ts_DataObject
    {
        public int WorkAreaId { get; set; }

        public int DepartmentId { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public int Sort { get; set; }

        public ts_DataDepartment Department => DataObjectCache.Get<ts_DataDepartment>(DepartmentId);

        public override string ToString() => Name;
    }
}
