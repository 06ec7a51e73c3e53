using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The breaks of a contract type: each break is due once the working minutes exceed its threshold.
    /// </summary>
    [XmlRoot]
    public class BreakRulesSettings
    {
        public List<BreakRule> Break { get; set; } = new List<BreakRule>();

        public static BreakRulesSettings FromXml(string xml)
        {
            return string.IsNullOrEmpty(xml) ? new BreakRulesSettings() : (BreakRulesSettings)ts_Serialization.DeserializeFromXmlString(typeof(BreakRulesSettings), xml);
        }
    }
}
