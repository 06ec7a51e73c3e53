using System;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A contract of a person for a period.
    /// </summary>
    [Table("ts_contract", "contractid")]
    public class ts_DataContract : ts_DataObject
    {
        public int ContractId { get; set; }
        public int PersonId { get; set; }
        public int? ContractTypeId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        public Zeitraum Period => new Zeitraum(StartDate, EndDate ?? DateTime.MaxValue);

        public ts_DataPerson Person => Load<ts_DataPerson>(null, "personid = @p0", PersonId).FirstOrDefault();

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

        public override string ToString() => ToString(null);
    }
}
