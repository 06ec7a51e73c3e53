/*
 * Round-trips the policy list through XML with ts_Serialization: FromXml reads the stored text and
 * ToXml writes it back.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>
    /// The policies configured for contracts, stored as XML in their roster parameters.
    /// </summary>
    [XmlRoot]
    public class DutyRosterPolicySettings
    {
        /// <summary>
        /// Starts empty, so new settings can take entries directly.
        /// </summary>
        public List<DutyRosterPolicyEntry> Policies { get; set; } = new List<DutyRosterPolicyEntry>();

        public static DutyRosterPolicySettings FromXml(string xml)
        {
            // Null or empty text yields settings with an empty policy list instead of a
            // deserialisation attempt.
            return string.IsNullOrEmpty(xml) ? new DutyRosterPolicySettings() : (DutyRosterPolicySettings)ts_Serialization.DeserializeFromXmlString(typeof(DutyRosterPolicySettings), xml);
        }

        public string ToXml()
        {
            return ts_Serialization.SerializeToXmlString(this);
        }
    }
}
