using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A kind of contract: its social costs (dues) in percent of the fees and whether its fees carry sales tax.
    /// </summary>
    [Table("ts_contracttype", "contracttypeid")]
    public class ts_DataContractType : ts_DataObject
    {
        public int ContractTypeId { get; set; }
        public string Name { get; set; }
        public double Dues { get; set; }
        public bool WithSalesTax { get; set; }
        public bool CanHaveTravels { get; set; }

        public override bool Equals(object obj) => obj is ts_DataContractType other && other.ContractTypeId == ContractTypeId;

        public override int GetHashCode() => ContractTypeId;

        public override string ToString() => Name;
    }
}
