using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.DataClasses.Budget
{
    [Table("ts_costcenter", "costcenterid")]
    public class ts_DataCostCenter : ts_DataObject
    {
        public int CostCenterId { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }

        public override bool Equals(object obj) => obj is ts_DataCostCenter other && other.CostCenterId == CostCenterId;

        public override int GetHashCode() => CostCenterId;

        public override string ToString() => Number.AddWithSpace(Name);
    }
}
