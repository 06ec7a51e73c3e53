/*
 * Maps a department row and the data hanging off it: most navigation properties query the database
 * or the object cache anew on every read, so repeated access repeats the work and callers should
 * keep the results. Settings for the roster grid, print, data entry rights and working time are
 * plain columns, turned into settings objects on demand. Sum column lists come from department
 * formula rows filtered by the web flag and resolved through the cache. The file also maps
 * ts_absence rows, each holding a person, a date and a kind.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    [Table("ts_department", "departmentid")]
    public class ts_DataDepartment : ts_DataObject
    {
        public int DepartmentId { get; set; }
        public string Name { get; set; }
        public int? OwnerGroupId { get; set; }
        public bool ShowEmptyPermanentPosts { get; set; }

        /// <summary>
        /// Without an owner group id this returns a new group created from Modul rather than null;
        /// with one, it returns the first loaded row or null if none matches.
        /// </summary>
        public Security.ts_DataOwnerGroup OwnerGroup => OwnerGroupId.HasValue ? Load<Security.ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId.Value).FirstOrDefault() : new Security.ts_DataOwnerGroup(Modul);

        /// <summary>
        /// Queries the database on each read and applies no sort here, unlike Arbeitsbereiche,
        /// which reads the cache and orders by Sort.
        /// </summary>
        public List<Dispo.ts_DataWorkArea> WorkAreas => Load<Dispo.ts_DataWorkArea>(null, "departmentid = @p0", DepartmentId);

        /// <summary>
        /// Equality and hash rest on DepartmentId alone, so two loaded copies of one department
        /// count as equal in dictionaries and Contains.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataDepartment other && other.DepartmentId == DepartmentId;

        public override int GetHashCode() => DepartmentId;

        public override string ToString() => Name;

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
        /// The non-zero values are distinct bits, so Cell can hold combinations, e.g.
        /// AdditionalDuties | NoteShift = 1 | 8 = 9.
        /// </summary>
        public enum ts_CellPerShift
        {
            None = 0,
            AdditionalDuties = 1,
            SinngleShift = 2,
            ThirdShift = 4,
            NoteShift = 8
        }

        /// <summary>
        /// Builds a new settings object on each read that carries only the SeperateShiftNotes
        /// column.
        /// </summary>
        public DutyRosterLayoutSettings DutyRosterLayoutSettings => new DutyRosterLayoutSettings { SeperateShiftNotes = SeperateShiftNotes };

        /// <summary>
        /// The department's chosen sum columns on screen and for the web, in the order they were chosen.
        /// </summary>
        public List<Formulas.ts_DataFormulaConfiguration> FormulaConfigurations => GetFormulaConfigurations(false);

        public List<Formulas.ts_DataFormulaConfiguration> WebFormulaConfigurations => GetFormulaConfigurations(true);

        /// <summary>
        /// Loads the department's formula rows with the given web flag and resolves each to its
        /// configuration in the cache, dropping any the cache returns as null.
        /// </summary>
        private List<Formulas.ts_DataFormulaConfiguration> GetFormulaConfigurations(bool web)
        {
            return Load<Formulas.ts_DataDepartmentFormula>(null, "departmentid = @p0 and web = @p1", DepartmentId, web)
                   .Select(f => DataObjectCache.Get<Formulas.ts_DataFormulaConfiguration>(f.FormulaConfigurationId)).Where(f => f != null).ToList();
        }

        /// <summary>
        /// Wraps the DefaultShiftBeginPeriods text in a new settings object on every read.
        /// </summary>
        public DepartmentWorkingTimeSettings DepartmentWorkingTimeSettings => new DepartmentWorkingTimeSettings(DefaultShiftBeginPeriods);

        public IList<ts_DataDepartmentBonus> Bonuses => ts_DataObject.Load<ts_DataDepartmentBonus>(null, "departmentid = @p0", DepartmentId);

        /// <summary>
        /// The role types of the department, each grouping some of its work areas.
        /// </summary>
        public IList<ts_DataRoleType> ABGroups => DataObjectCache.All<ts_DataRoleType>().Where(t => t.DepartmentId == DepartmentId).ToList();

        /// <summary>
        /// The contracts placed in the department's work areas today.
        /// </summary>
        public IList<ts_DataContract> DepartmentCollectives =>
            Load<ts_DataContract>(null, "contractid in (select c.contractid from contractdepartment c join workarea w on w.workareaid = c.workareaid " +
                                        "where w.departmentid = @p0 and c.startdate <= @p1 and c.enddate >= @p1)", DepartmentId, DateTime.Today);
    }

    /// <summary>
    /// A day a person is away, e.g. a free day.
    /// </summary>
    [Table("ts_absence", "absenceid")]
    public class ts_DataAbsence : ts_DataObject
    {
        public int AbsenceId { get; set; }
        public int PersonId { get; set; }
        public System.DateTime AbsenceDate { get; set; }
        public string Kind { get; set; }
    }
}
