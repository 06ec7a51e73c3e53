using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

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
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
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

        public Zeitraum Period => new Zeitraum(StartDate ?? DateTime.MinValue, EndDate ?? DateTime.MaxValue.Date);

        private ts_DataPerson m_person;

        public ts_DataPerson Person
        {
            get => m_person ?? (m_person = Global.ts_evt.DataCache.GetDataByPK<ts_DataPerson_C, ts_DataPerson>(PersonId));
            set => m_person = value;
        }
        private ts_DataContractType m_contractType;

        /// <summary>
        /// The type set on the contract, else the type of ContractTypeId.
        /// </summary>
        public ts_DataContractType ContractType
        {
            get => m_contractType ?? (m_contractType = ContractTypeId.HasValue ? DataObjectCache.Get<ts_DataContractType>(ContractTypeId.Value) : null);
            set => m_contractType = value;
        }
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

        /// <summary>
        /// The contract's assignments to productions.
        /// </summary>
        public IList<ts_DataContractProduction> GetProductionAssignments() => Load<ts_DataContractProduction>(null, "contractid = @p0", ContractId);

        public string PersonName => Person?.ToString("SF");

        /// <summary>
        /// The contract's place in a work area that overlaps the period, the first by start; null if none.
        /// </summary>
        public ts_DataContractDepartment GetContractDepartment(Zeitraum period)
        {
            return Load<ts_DataContractDepartment>(null, "contractid = @p0 and startdate <= @p1 and enddate >= @p2", ContractId, period.End, period.Start)
                .OrderBy(c => c.StartDate).FirstOrDefault();
        }

        /// <summary>
        /// "FullNameAndDepartmentAndPeriod": the person, the department of its work area and the contract's period.
        /// </summary>
        public string ToString(string format)
        {
            var department = GetContractDepartment(Period)?.WorkArea?.Department;
            return string.Join(", ", new[] { Person?.ToString(), department?.Name, Period.PrettyPrint() }.Where(s => !string.IsNullOrEmpty(s)));
        }

        public override bool Equals(object obj) => obj is ts_DataContract other && other.ContractId == ContractId;

        public override int GetHashCode() => ContractId;

        public override string ToString() => PersonName;

        public int DailyWorkingMinutes { get; set; }

        private List<ts_DataContractDepartment> m_contractDepartments;

        public ts_DataContractDepartment GetContractDepartment(Date date)
        {
            return ContractDepartments.FirstOrDefault(c => c.Period.ContainsDate(date.ToDateTime(), false));
        }

        public DatePeriod DatePeriod => DatePeriod.GetDatePeriodFromDateTimePeriod(Period);

        public IList<ts_DataContractDepartment> ContractDepartments =>
            m_contractDepartments ?? (m_contractDepartments = ts_DataObject.Load<ts_DataContractDepartment>(null, "contractid = @p0", ContractId).Select(c => DataObjectCache.Merge(c)).ToList());

        /// <summary>
        /// The department assignment of the contract that is current today, else its latest one.
        /// </summary>
        public ts_DataContractDepartment ContractPerso => GetContractDepartment(Date.FromDateTime(DateTime.Today)) ?? ContractDepartments.OrderBy(c => c.StartDate).LastOrDefault();

        /// <summary>
        /// The daily working minutes on a working day of the contract type, 0 on its free days and outside the contract.
        /// </summary>
        public int WorkingMinutesByDate(DateTime date)
        {
            if (!Period.ContainsDate(date) || ContractType == null || ContractType.IsFreeDay(date.DayOfWeek))
            {
                return 0;
            }
            return DailyWorkingMinutes;
        }

        /// <summary>
        /// True when the contract takes its debit from a work time model instead of the weekly distribution;
        /// contracts here have no work time model.
        /// </summary>
        public bool UseWorkTimeModellDebitWithoutDynamicDistribution(DatePeriod period)
        {
            return false;
        }
    }
}
