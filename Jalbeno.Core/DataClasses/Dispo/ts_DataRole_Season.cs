using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A role's settings for a season: whether it is needed and the fees planned for it while no one is cast.
    /// </summary>
    [Table("ts_role_season", "rolesesonid")]
    public class ts_DataRole_Season : ts_DataObject
    {
        public int RoleSesonId { get; set; }
        public int RoleId { get; set; }
        public int SeasonId { get; set; }
        public bool RoleNotNeeded { get; set; }
        public double PerformanceFee { get; set; }
        public double RehearsalFee { get; set; }
        public Personal.ts_DataContractEngagement.eVAbrechnung PayType { get; set; }
        public double AgencyPercent { get; set; }
        public double DuesPercent { get; set; }

        public ts_DataRole Role { get; set; }
    }
}
