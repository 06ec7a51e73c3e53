namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A group that owns data such as persons, activities, basic casts, contracts, plans and export profiles; one
    /// group is the public one.
    /// </summary>
    [Table("ts_ownergroup", "ownergroupid")]
    public class ts_DataOwnerGroup : ts_DataClass
    {
        public ts_DataOwnerGroup()
        {
        }

        public ts_DataOwnerGroup(ts_Module modul)
        {
            Modul = modul;
        }

        public int OwnerGroupId { get; set; }

        public string Name { get; set; }
        public ts_Module Modul { get; set; }

        public int Sort { get; set; }
        public bool IsPublic { get; set; }

        /// <summary>
        /// The ensemble modules are artistic.
        /// </summary>
        public bool IsArtistic => (Modul & (ts_Module.Ensemble | ts_Module.Collective | ts_Module.Orchestra)) != 0;

        /// <summary>
        /// How the fees of the group's roles not yet cast are estimated.
        /// </summary>
        public enum VacantCastCalculation
        {
            None,
            PlaceholderRoles,
            BasicCast,
            PositionCostCenter
        }

        public VacantCastCalculation VacantCastCalculationBy { get; set; }

        public override bool Equals(object obj) => obj is ts_DataOwnerGroup other && other.OwnerGroupId == OwnerGroupId;

        public override int GetHashCode() => OwnerGroupId;

        public static bool operator ==(ts_DataOwnerGroup a, ts_DataOwnerGroup b) => ReferenceEquals(a, b) || !ReferenceEquals(a, null) && a.Equals(b);

        public static bool operator !=(ts_DataOwnerGroup a, ts_DataOwnerGroup b) => !(a == b);

        public override string ToString() => Name;
    }
}
