using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Who plays a role in an activity, under which contract.
    /// </summary>
    [Table("ts_cast", "castid")]
    public class ts_DataCast : ts_DataObject
    {
        public int CastId { get; set; }
        public int ActivityId { get; set; }
        public int? RoleId { get; set; }
        public int? ContractId { get; set; }
        public int? CastStatusId { get; set; }
        public int? PersContractDateStatusId { get; set; }

        public ts_DataActivity Activity { get; set; }
        public ts_DataRole Role { get; set; }
        public Personal.ts_DataContract Contract { get; set; }
        public ts_DataCastStatus CastStatus { get; set; }
        public Personal.ts_DataPersContractDateStatus PersContractDateStatus { get; set; }

        public override bool Equals(object obj) => obj is ts_DataCast other && other.CastId == CastId;

        public override int GetHashCode() => CastId;
    }
}
