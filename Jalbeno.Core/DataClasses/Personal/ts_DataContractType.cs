using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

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

        public ts_ContractTypesCategory ContractTypesCategory { get; set; }

        public int PersoParameterId { get; set; }

        public int UnpaidOvertimeMinutes { get; set; }

        public string FreeWeekDays { get; set; }

        public enum ts_ContractTypesCategory
        {
            Standard = 0,
            Ensemble = 1
        }

        public ts_DataPersoParameter PersoParameter => DataObjectCache.Get<ts_DataPersoParameter>(PersoParameterId);

        /// <summary>
        /// FreeWeekDays lists the free days as numbers of DayOfWeek, e.g. "0,6" for Sunday and Saturday.
        /// </summary>
        public bool IsFreeDay(DayOfWeek day)
        {
            return (FreeWeekDays ?? string.Empty).Split(',').Select(s => s.Trim()).Contains(((int)day).ToString());
        }

        /// <summary>
        /// The report of the contract type; its columns are kept with the report part.
        /// </summary>
        public ts_DataRapport Rapport => new ts_DataRapport();

        public int GetNumberOfWorkdays()
        {
            return Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>().Count(d => !IsFreeDay(d));
        }
    }
}
