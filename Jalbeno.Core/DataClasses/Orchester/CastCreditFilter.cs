using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Orchester
{
    /// <summary>
    /// Which cast credits to load: acquired in the period; a null list or IsRedeemed does not filter.
    /// </summary>
    public class CastCreditFilter
    {
        public Zeitraum Period { get; set; }
        public IList<ts_DataContractType> ContractTypes { get; set; }
        public IList<ts_DataCastCreditTypes> CastCreditTypes { get; set; }
        public bool? IsRedeemed { get; set; }
    }
}
