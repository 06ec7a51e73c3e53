using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A contract of a person for a period, in an owner group, with its type, approval status, cost center and agency share.
    /// </summary>
    [Table("ts_contract", "contractid")]
    public class ts_DataContract : ts_DataObject
    {
        public int ContractId { get; set; }
        public int PersonId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int? ContractTypeId { get; set; }
        public int? ContractApprovalStatusId { get; set; }
        public int? CostCenterId { get; set; }
        public int? OwnerGroupId { get; set; }
        public double AgencyPercent { get; set; }

        /// <summary>
        /// Salary per month, paid for each month of the contract.
        /// </summary>
        public double MonthlyFee { get; set; }
        public int? CostUnitId { get; set; }
        public string ExternalContractNo { get; set; }
        public string Notes { get; set; }

        public Zeitraum Period => new Zeitraum(StartDate, EndDate);

        public ts_DataPerson Person { get; set; }
        public ts_DataContractType ContractType { get; set; }
        public ts_DataContractApprovalStatus ApprovalStatus { get; set; }
        public ts_DataCostCenter EffectiveCostCenter { get; set; }
        public ts_DataOwnerGroup OwnerGroup { get; set; }
        public List<ts_DataContractEngagement> ContractEngagements { get; set; } = new List<ts_DataContractEngagement>();

        public ts_DataContractDetail ContractDetail
        {
            get
            {
                var travel = Load<Contracts.ts_DataContractDetail>(null, "contractid = @p0", ContractId).FirstOrDefault();
                return new ts_DataContractDetail
                {
                    AgencyPercentThaeater = AgencyPercent,
                    JourneyIsOrganizedByUs = travel?.JourneyIsOrganizedByUs,
                    AccommodationIsOrganizedByUs = travel?.AccommodationIsOrganizedByUs
                };
            }
        }

        public ts_DataCostUnit CostUnit => CostUnitId.HasValue ? Load<ts_DataCostUnit>(null, "costunitid = @p0", CostUnitId.Value).FirstOrDefault() : null;

        public bool CanHaveTravels => ContractType?.CanHaveTravels ?? false;

        public List<ts_DataTravel> Travels => Load<ts_DataTravel>(null, "contractid = @p0", ContractId);

        /// <summary>
        /// The notes of the contract, parts separated by "|".
        /// </summary>
        public string GetAdditionalContractInformation() => Notes ?? string.Empty;

        /// <summary>
        /// The productions the contract's engagements assign during the period, in order.
        /// </summary>
        public IEnumerable<Dispo.ts_DataProduction> GetAssignedProductions(Zeitraum period)
        {
            return ContractEngagements.Where(e => e.ProductionId.HasValue && e.Period.OverlapsWith(period)).Select(e => e.Production);
        }

        public string PersonName => Person?.ToString("SF");

        public override bool Equals(object obj) => obj is ts_DataContract other && other.ContractId == ContractId;

        public override int GetHashCode() => ContractId;

        public override string ToString() => PersonName;
    }
}
