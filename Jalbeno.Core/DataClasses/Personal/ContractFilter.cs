using System.Collections.Generic;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// Which contracts ts_DataContract_C loads: those overlapping the period, of the owner groups (none: all).
    /// </summary>
    public class ContractFilter
    {
        public Zeitraum Period { get; set; }

        public IList<ts_DataOwnerGroup> OwnerGroups { get; set; }
    }
}
