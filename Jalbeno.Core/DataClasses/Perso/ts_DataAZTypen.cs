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
    /// A shift type: its shortcut, default times, time account and colours; absence types mark absences.
    /// </summary>
    [Table("ts_shifttype", "shifttypeid")]
    public class ts_DataAZTypen : ts_DataObject
    {
        public int ShiftTypeId { get; set; }

        public string Name { get; set; }

        public string ShortCut { get; set; }

        public string Code { get; set; }

        public bool IsInactive { get; set; }

        public bool IsAbsence { get; set; }

        public int? DepartmentId { get; set; }

        public int? StartMinute { get; set; }

        public int? EndMinute { get; set; }

        public int? TimeAccountId { get; set; }

        public int BackColorArgb { get; set; }

        public int ForeColorArgb { get; set; }

        /// <summary>
        /// Whether a person with a status of this type is available.
        /// </summary>
        public AvailableStatus AvailableStatus { get; set; }

        /// <summary>
        /// A status given to a whole collective, not to single persons.
        /// </summary>
        public bool IsCollectiveStatus { get; set; }

        /// <summary>
        /// Active absence types are the types of person statuses.
        /// </summary>
        public bool IsAvailableForPersStatus => IsAbsence && !IsInactive;

        public string PrintName => Name;

        public ts_DataTimeAccount TimeAccount => TimeAccountId.HasValue ? DataObjectCache.Get<ts_DataTimeAccount>(TimeAccountId.Value) : null;

        public System.Drawing.Color BackColor => BackColorArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(BackColorArgb);

        public System.Drawing.Color ForeColor => ForeColorArgb == 0 ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(ForeColorArgb);

        public System.Drawing.Color BackColorDisplay => BackColor.IsEmpty ? System.Drawing.SystemColors.Window : BackColor;

        public System.Drawing.Color ForeColorDisplay => ForeColor.IsEmpty ? System.Drawing.SystemColors.WindowText : ForeColor;

        /// <summary>
        /// Shift types without department are visible in every department.
        /// </summary>
        public bool IsVisibleInDepartment(ts_DataDepartment department)
        {
            return DepartmentId == null || DepartmentId == department?.DepartmentId;
        }

        public override string ToString() => Name;
    }
}
