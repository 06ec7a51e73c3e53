using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The free day account: which formulas count as days off.
    /// </summary>
    [XmlRoot]
    public class FreeSettings : TimeAccountTarifSettings
    {
        public List<ts_DataTimeAccount.eFormula> FormulasCountAsFree { get; set; } = new List<ts_DataTimeAccount.eFormula>();
    }
}
