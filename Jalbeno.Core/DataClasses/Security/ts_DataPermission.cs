using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A right on the data of an owner group in one permission area, with or without the right to write.
    /// </summary>
    public abstract class ts_DataPermission : ts_DataObject
    {
        /// <summary>
        /// The areas a user group grants rights in.
        /// </summary>
        public enum ts_PermissionArea
        {
            Order = 1,
            PlanLayoutArt = 2,
            Module = 3,
            Produktion = 4,
            Person = 5,
            Resource = 6,
            Travel = 7,
            Invoice = 8,
            Schedule = 9,
            Contract = 10,
            Personal = 11,
            Privileged = 12,
            AditDispoBeigabe = 13
        }

        public int OwnerGroupId { get; set; }

        public ts_PermissionArea PermissionArea { get; set; }

        public bool HasWriteRight { get; set; }

        /// <summary>
        /// With the right to write, also the right to delete.
        /// </summary>
        public bool HasDeleteRight { get; set; }

        /// <summary>
        /// The owner group from the basic cache (the same instance as the cache's public group), else read.
        /// </summary>
        public ts_DataOwnerGroup OwnerGroup => ts_DataOwnerGroup_C.Cached.FirstOrDefault(g => g.OwnerGroupId == OwnerGroupId)
                                               ?? Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId).FirstOrDefault();
    }
}
