using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The cast a role has for a season unless an activity says otherwise.
    /// </summary>
    [Table("ts_basiccast", "basiccastid")]
    public class ts_DataBasicCast : ts_DataObject
    {
        public int BasicCastId { get; set; }
        public int RoleId { get; set; }
        public int SeasonId { get; set; }
        public int? ContractId { get; set; }

        public ts_DataRole Role { get; set; }
    }
}
