using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// A day of a loaded roster: the entry of each contract.
    /// </summary>
    public class DienstplanSpalte
    {
        public DienstplanSpalte(Dictionary<ts_DataContract, IDataDienstplanEintrag> entries)
        {
            Entries = entries;
        }

        public Dictionary<ts_DataContract, IDataDienstplanEintrag> Entries { get; }
    }
}
