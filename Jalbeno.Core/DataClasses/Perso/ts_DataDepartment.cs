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
    /// A department with its work areas, roster settings and release model.
    /// </summary>
    [Table("ts_department", "departmentid")]
    public class ts_DataDepartment : ts_DataObject
    {
        public int DepartmentId { get; set; }

        public string Name { get; set; }

        public string DutyRosterHeaderName { get; set; }

        public int? DutyRosterReleaseModelId { get; set; }

        public int? HeadOfDepartmentId { get; set; }

        public DateTime MonthClosedUntil { get; set; }

        public SQLRight PermissionDataEntry { get; set; }

        public bool AutoScheduleTasks { get; set; }

        public ts_Module Modul { get; set; }

        public string DefaultShiftBeginPeriods { get; set; }

        public DienstplanArtenPermission PrintPermission { get; set; }

        public bool SeperateShiftNotes { get; set; }

        public ts_CellPerShift Cell { get; set; }

        public ts_DataDutyRosterReleaseModel DutyRosterReleaseModel => DutyRosterReleaseModelId.HasValue ? DataObjectCache.Get<ts_DataDutyRosterReleaseModel>(DutyRosterReleaseModelId.Value) : null;

        public ts_DataPerson HeadOfDepartment => HeadOfDepartmentId.HasValue ? DataObjectCache.Get<ts_DataPerson>(HeadOfDepartmentId.Value) : null;

        public IList<ts_DataWorkArea> Arbeitsbereiche => DataObjectCache.All<ts_DataWorkArea>().Where(w => w.DepartmentId == DepartmentId).OrderBy(w => w.Sort).ToList();

        /// <summary>
        /// The owner group of the department's data: the module it belongs to.
        /// </summary>
        public ts_DataOwnerGroup OwnerGroup => new ts_DataOwnerGroup(Modul);

        [Flags]
        public enum ts_CellPerShift
        {
            None = 0,
            AdditionalDuties = 1,
            SinngleShift = 2,
            ThirdShift = 4,
            NoteShift = 8
        }

        /// <summary>
        /// How the department's roster is laid out.
        /// </summary>
        public class RosterLayoutSettings
        {
            public bool SeperateShiftNotes { get; set; }
        }

        public RosterLayoutSettings DutyRosterLayoutSettings => new RosterLayoutSettings { SeperateShiftNotes = SeperateShiftNotes };

        public DepartmentWorkingTimeSettings DepartmentWorkingTimeSettings => new DepartmentWorkingTimeSettings(DefaultShiftBeginPeriods);

        public IList<ts_DataDepartmentBonus> Bonuses => ts_DataObject.Load<ts_DataDepartmentBonus>(null, "departmentid = @p0", DepartmentId);

        public override string ToString() => Name;
    }
}
