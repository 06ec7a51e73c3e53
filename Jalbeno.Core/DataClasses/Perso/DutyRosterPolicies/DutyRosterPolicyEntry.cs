using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>
    /// A policy by the id its rule is registered under, with the rule's configuration as XML.
    /// </summary>
    public class DutyRosterPolicyEntry
    {
        [XmlAttribute]
        public string ValidationRuleId { get; set; }

        public string ValidationRuleConfiguration { get; set; }
    }
}
