using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Perso
{
    [Table("ts_department", "departmentid")]
    public class ts_DataDepartment : ts_DataObject
    {
        public int DepartmentId { get; set; }
        public string Name { get; set; }
        public int? OwnerGroupId { get; set; }
        public bool ShowEmptyPermanentPosts { get; set; }

        public Security.ts_DataOwnerGroup OwnerGroup => OwnerGroupId.HasValue ? Load<Security.ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId.Value).FirstOrDefault() : null;

        public List<Dispo.ts_DataWorkArea> WorkAreas => Load<Dispo.ts_DataWorkArea>(null, "departmentid = @p0", DepartmentId);

        public override bool Equals(object obj) => obj is ts_DataDepartment other && other.DepartmentId == DepartmentId;

        public override int GetHashCode() => DepartmentId;

        public override string ToString() => Name;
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
