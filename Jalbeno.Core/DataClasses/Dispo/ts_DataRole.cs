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

        public int RoleId { get; set; }
        public int? ProductionId { get; set; }
        public int? RoleTypeId { get; set; }
        public int? OwnerGroupId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public bool IsProductionTeam { get; set; }

        public ts_DataProduction Production
        {
            get => m_production ?? (ProductionId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataProduction_C, ts_DataProduction>(ProductionId.Value) : null);
            set => m_production = value;
        }

        public ts_DataRoleType RoleType { get; set; }
        public ts_DataOwnerGroup OwnerGroup { get; set; }

        public override bool Equals(object obj) => obj is ts_DataRole other && other.RoleId == RoleId;

        public override int GetHashCode() => RoleId;

        public override string ToString() => Name;
    }
}
