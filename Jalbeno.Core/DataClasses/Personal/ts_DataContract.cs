using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A contract of a person: its type, period and daily working minutes.
    /// </summary>
    [Table("ts_contract", "contractid")]
    public class ts_DataContract : ts_DataObject
    {
        public int ContractId { get; set; }

        public int PersonId { get; set; }

        public int ContractTypeId { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public int DailyWorkingMinutes { get; set; }

        private List<ts_DataContractDepartment> m_contractDepartments;

        public ts_DataPerson Person => DataObjectCache.Get<ts_DataPerson>(PersonId);

        public string PersonName => Person?.Fullname;

        public ts_DataContractType ContractType => DataObjectCache.Get<ts_DataContractType>(ContractTypeId);

        /// <summary>
        /// The contract's period; an open start or end reaches to the first or last day of the calendar.
        /// </summary>
        public Zeitraum Period => new Zeitraum(StartDate ?? DateTime.MinValue, EndDate ?? DateTime.MaxValue.Date);

        public DatePeriod DatePeriod => DatePeriod.GetDatePeriodFromDateTimePeriod(Period);

        public IList<ts_DataContractDepartment> ContractDepartments =>
            m_contractDepartments ?? (m_contractDepartments = ts_DataObject.Load<ts_DataContractDepartment>(null, "contractid = @p0", ContractId).Select(c => DataObjectCache.Merge(c)).ToList());

        /// <summary>
        /// The department assignment of the contract that is current today, else its latest one.
        /// </summary>
        public ts_DataContractDepartment ContractPerso => GetContractDepartment(Date.FromDateTime(DateTime.Today)) ?? ContractDepartments.OrderBy(c => c.StartDate).LastOrDefault();

        public ts_DataContractDepartment GetContractDepartment(Date date)
        {
            return ContractDepartments.FirstOrDefault(c => c.Period.ContainsDate(date.ToDateTime()));
        }

        public ts_DataContractDepartment GetContractDepartment(Zeitraum period)
        {
            return ContractDepartments.FirstOrDefault(c => c.Period.OverlapsWith(period, PeriodComparisonType.IncludeBoundaries));
        }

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

        /// <summary>
        /// The owner group of the contract: the module of its department.
        /// </summary>
        public ts_DataOwnerGroup OwnerGroup => ContractPerso?.WorkArea?.Department?.OwnerGroup ?? new ts_DataOwnerGroup(ts_Module.None);

        /// <summary>
        /// The productions the contract is assigned to in the period.
        /// </summary>
        public IList<ts_DataProduction> GetAssignedProductions(Zeitraum period)
        {
            return ts_DataObject.Load<ts_DataContractProduction>(null, "contractid = @p0", ContractId)
                                .Where(a => a.Period.OverlapsWith(period, PeriodComparisonType.IncludeBoundaries))
                                .Select(a => DataObjectCache.Get<ts_DataProduction>(a.ProductionId)).ToList();
        }

        public override string ToString() => PersonName;
    }
}
