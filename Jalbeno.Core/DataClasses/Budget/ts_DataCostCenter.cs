/*
 * A cost center row of ts_costcenter; equality and the hash code rest on CostCenterId alone, and
 * PersonInCharge calls Load with a personid condition on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.DataClasses.Budget
{
    [Table("ts_costcenter", "costcenterid")]
    public class ts_DataCostCenter : ts_DataObject
    {
        public int CostCenterId { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public int? PersonInChargeId { get; set; }

        /// <summary>
        /// No id gives null, and an id that matches no person also gives null through
        /// FirstOrDefault.
        /// </summary>
        public ts_DataPerson PersonInCharge => PersonInChargeId.HasValue ? Load<ts_DataPerson>(null, "personid = @p0", PersonInChargeId.Value).FirstOrDefault() : null;

        public override bool Equals(object obj) => obj is ts_DataCostCenter other && other.CostCenterId == CostCenterId;

        public override int GetHashCode() => CostCenterId;

        public override string ToString() => Number.AddWithSpace(Name);
    }
}
