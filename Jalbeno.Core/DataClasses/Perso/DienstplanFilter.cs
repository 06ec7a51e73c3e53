using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Selects duty roster entries: the days of a period, of a roster type (or of several), for contracts.
    /// </summary>
    public class DienstplanFilter
    {
        public DienstplanFilter(Zeitraum period)
        {
            Period = period;
        }

        public Zeitraum Period { get; }

        public ts_DataRosterType DutyRosterTypes { get; set; }

        public IList<ts_DataRosterType> DienstplanEintragArten { get; set; }

        public IEnumerable<ts_DataContractDepartment> PersoContracts { get; set; }

        public ts_DataContract Contract { get; set; }
    }
}
