using System.Drawing;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>
    /// Priority and colour of the warnings a policy gives; the colour is stored as its ARGB value.
    /// </summary>
    public abstract class DutyRosterEntryValidationRuleConfigurationBase : IDutyRosterEntryValidationRuleConfiguration
    {
        [XmlAttribute]
        public int Priority { get; set; } = 10;

        [XmlIgnore]
        public Color Color { get; set; } = Color.Red;

        [XmlAttribute("Color")]
        public int ColorArgb
        {
            get => Color.ToArgb();
            set => Color = Color.FromArgb(value);
        }

        [XmlIgnore]
        public abstract string ConfigurationInformation { get; }
    }
}
