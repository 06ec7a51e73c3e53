using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Contracts;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A contract of a person for a period, with its cost unit and engagements.
    /// </summary>
    [Table("ts_contract", "contractid")]
    public class ts_DataContract : ts_DataObject
    {
        public int ContractId { get; set; }
        public int PersonId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int? CostUnitId { get; set; }
        public string ExternalContractNo { get; set; }
        public int? ContractTypeId { get; set; }
        public string Notes { get; set; }

        public ts_DataContractType ContractType => ContractTypeId.HasValue ? Load<ts_DataContractType>(null, "contracttypeid = @p0", ContractTypeId.Value).FirstOrDefault() : null;

        public ts_DataContractDetail ContractDetail => Load<ts_DataContractDetail>(null, "contractid = @p0", ContractId).FirstOrDefault();

        public bool CanHaveTravels => ContractType?.CanHaveTravels ?? false;

        public List<ts_DataTravel> Travels => Load<ts_DataTravel>(null, "contractid = @p0", ContractId);

        public ts_DataPerson Person => Load<ts_DataPerson>(null, "personid = @p0", PersonId).FirstOrDefault();

        /// <summary>
        /// The notes of the contract, parts separated by "|".
        /// </summary>
        public string GetAdditionalContractInformation() => Notes ?? string.Empty;

        public Zeitraum Period => new Zeitraum(StartDate, EndDate);

        public ts_DataCostUnit CostUnit => CostUnitId.HasValue ? Load<ts_DataCostUnit>(null, "costunitid = @p0", CostUnitId.Value).FirstOrDefault() : null;

        public List<ts_DataContractEngagement> ContractEngagements => Load<ts_DataContractEngagement>(null, "contractid = @p0", ContractId);

        /// <summary>
        /// The productions the contract's engagements assign during the period, in order.
        /// </summary>
        public IEnumerable<ts_DataProduction> GetAssignedProductions(Zeitraum period)
        {
            return ContractEngagements.Where(e => e.ProductionId.HasValue && e.Period.OverlapsWith(period)).Select(e => e.Production);
        }

        public override bool Equals(object obj) => obj is ts_DataContract other && other.ContractId == ContractId;

        public override int GetHashCode() => ContractId;
    }
}
