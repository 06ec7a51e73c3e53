/*
 * Settings shared by every roster policy configuration: a priority, a colour and a read-only
 * information text.
 */
using System.Drawing;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    public interface IDutyRosterEntryValidationRuleConfiguration
    {
        int Priority { get; set; }

        Color Color { get; set; }

        string ConfigurationInformation { get; }
    }
}
