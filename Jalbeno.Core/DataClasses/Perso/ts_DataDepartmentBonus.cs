/*
 * Links a bonus to a department, stored in ts_departmentbonus; ts_DataDepartment.Bonuses loads
 * these rows by DepartmentId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// A bonus used in a department's roster.
    /// </summary>
    [Table("ts_departmentbonus", "departmentbonusid")]
    public class ts_DataDepartmentBonus : ts_DataObject
    {
        public int DepartmentBonusId { get; set; }

        public int DepartmentId { get; set; }

        public int BonusId { get; set; }

        /// <summary>
        /// Resolved from the object cache by BonusId on every read.
        /// </summary>
        public ts_DataBonus Zulage => DataObjectCache.Get<ts_DataBonus>(BonusId);
    }
}
