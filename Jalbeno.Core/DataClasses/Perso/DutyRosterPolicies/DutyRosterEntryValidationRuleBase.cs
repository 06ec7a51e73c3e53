/*
 * Base for roster policy rules that leaves every member abstract except Initialize, whose default
 * does nothing, so rules without setup need not override it.
 */
using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Perso.DutyRosterPolicies
{
    public abstract class DutyRosterEntryValidationRuleBase : IDutyRosterEntryValidationRule
    {
        public abstract string Id { get; }

        public abstract string DisplayName { get; }

        public abstract Type ConfigurationType { get; }

        public abstract bool HasExtendedConfiguration { get; }

        /// <summary>
        /// Rules that need the roster manager or their configuration override this;
        /// configurationData may be null.
        /// </summary>
        public virtual void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration configurationData = null)
        {
        }

        public abstract bool ValidateEntry(ts_DataContractDepartment persoContract, IDataDienstplanEintrag dutyRosterEntry, out IDutyRosterEntryWarning warning);

        public abstract IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData();
    }
}
