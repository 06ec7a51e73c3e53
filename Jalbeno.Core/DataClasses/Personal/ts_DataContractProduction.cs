/*
 * Links a contract to a production for an optional date range. The production is looked up in the
 * data cache by its id on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// The assignment of a contract to a production for a period.
    /// </summary>
    [Table("ts_contractproduction", "contractproductionid")]
    public class ts_DataContractProduction : ts_DataObject
    {
        public int ContractProductionId { get; set; }

        public int ContractId { get; set; }

        public int ProductionId { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public Dispo.ts_DataProduction Production => ts_evt.DataCache.GetDataByPK<Dispo.ts_DataProduction_C, Dispo.ts_DataProduction>(ProductionId);

        /// <summary>
        /// A missing date leaves that side open, from DateTime.MinValue up to the date part of
        /// DateTime.MaxValue. For example, a StartDate of 1 March with no EndDate covers every day
        /// from 1 March on.
        /// </summary>
        public Zeitraum Period => new Zeitraum(StartDate ?? DateTime.MinValue, EndDate ?? DateTime.MaxValue.Date);
    }
}
