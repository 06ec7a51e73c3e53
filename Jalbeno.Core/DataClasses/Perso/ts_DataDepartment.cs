using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A department of an owner group (ensemble, orchestra, ...) with its work areas.
    /// </summary>
    [Table("department", "departmentid")]
    public class ts_DataDepartment : ts_DataObject
    {
        public int DepartmentId { get; set; }
        public string Name { get; set; }
        public int OwnerGroupId { get; set; }
        public bool ShowEmptyPermanentPosts { get; set; }

        public ts_DataOwnerGroup OwnerGroup => Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId).FirstOrDefault();

        public List<ts_DataWorkArea> WorkAreas => Load<ts_DataWorkArea>(null, "departmentid = @p0", DepartmentId);

        public override bool Equals(object obj) => obj is ts_DataDepartment other && other.DepartmentId == DepartmentId;

        public override int GetHashCode() => DepartmentId;

        public override string ToString() => Name;
    }
}
