/*
 * Each roster policy rule provides an id, a display name and a configuration type, setup through
 * Initialize with the roster manager, and new configuration data. ValidateEntry returns a bool and
 * hands back a warning through an out parameter.
 */
using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    /// <summary>
    /// A roster policy: checks one duty roster entry and gives its warning.
    /// </summary>
    public interface IDutyRosterEntryValidationRule
    {
        string Id { get; }

        string DisplayName { get; }

        Type ConfigurationType { get; }

        bool HasExtendedConfiguration { get; }

        void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration configurationData = null);

        bool ValidateEntry(ts_DataContractDepartment persoContract, IDataDienstplanEintrag dutyRosterEntry, out IDutyRosterEntryWarning warning);

        IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData();
    }
}
