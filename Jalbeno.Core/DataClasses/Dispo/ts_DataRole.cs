using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A role of a production.
    /// </summary>
    [Table("ts_role", "roleid")]
    public class ts_DataRole : ts_DataObject
    {
        private ts_DataProduction m_production;
        private ts_DataRoleType m_roleType;

        public int RoleId { get; set; }
        public int? ProductionId { get; set; }
        public int? RoleTypeId { get; set; }
        public int? OwnerGroupId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public bool IsProductionTeam { get; set; }

        /// <summary>
        /// How many persons the role needs.
        /// </summary>
        public int PersonCount { get; set; } = 1;

        /// <summary>
        /// The work areas of the same category provide the role's persons.
        /// </summary>
        public int? QualificationCategory { get; set; }

        public ts_DataProduction Production
        {
            get => m_production ?? (ProductionId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataProduction_C, ts_DataProduction>(ProductionId.Value) : null);
            set => m_production = value;
        }

        public ts_DataRoleType RoleType
        {
            get => m_roleType ?? (RoleTypeId.HasValue ? DataObjectCache.Get<ts_DataRoleType>(RoleTypeId.Value) : null);
            set => m_roleType = value;
        }

        /// <summary>
        /// Who is cast in the role by default.
        /// </summary>
        public IList<ts_DataBasicCast> BasicCast => Load<ts_DataBasicCast>(null, "roleid = @p0", RoleId);

        /// <summary>
        /// False when the role is marked as not needed in the season; true without season.
        /// </summary>
        public bool IsInSeason(ts_DataSeason season)
        {
            return season == null || !Load<ts_DataRole_Season>(null, "roleid = @p0 and seasonid = @p1 and rolenotneeded", RoleId, season.SeasonId).Any();
        }
        public ts_DataOwnerGroup OwnerGroup { get; set; }

        public override bool Equals(object obj) => obj is ts_DataRole other && other.RoleId == RoleId;

        public override int GetHashCode() => RoleId;

        public override string ToString() => Name;
    }
}
