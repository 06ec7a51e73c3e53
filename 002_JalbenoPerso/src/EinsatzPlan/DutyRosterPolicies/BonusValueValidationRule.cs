/*
 * Checks a duty roster entry against a configured bonus condition. Initialize stores the
 * configuration, and ValidateEntry then sums the entry's booked values for the configured bonus
 * and asks the configuration whether that sum triggers a warning. Until Initialize has run with a
 * configuration, every entry passes, and so does any entry that is not a ts_DataDutyRoster. When
 * the condition triggers, the warning carries the configuration's message, priority and colour.
 */
using System;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies
{
    /// <summary>
    /// Warns when the value of a bonus booked on an entry meets the configured condition.
    /// </summary>
    public class BonusValueValidationRule : DutyRosterEntryValidationRuleBase
    {
        /// <summary>
        /// Key under which PersoModule registers this rule in the container.
        /// </summary>
        public const string ValidationRuleId = "Jalbeno.BonusValueValidationRule";

        private BonusValueValidationRuleConfiguration m_configurationData;

        public override string Id => ValidationRuleId;

        public override string DisplayName => "Bonus value";

        public override Type ConfigurationType => typeof(BonusValueValidationRuleConfiguration);

        public override bool HasExtendedConfiguration => true;

        public override void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration configurationData = null)
        {
            // A null configuration stays null and turns the rule off. A configuration of another
            // type makes the cast throw InvalidCastException.
            m_configurationData = (BonusValueValidationRuleConfiguration)configurationData;
        }

        public override bool ValidateEntry(ts_DataContractDepartment persoContract, IDataDienstplanEintrag dutyRosterEntry, out IDutyRosterEntryWarning warning)
        {
            warning = null;
            if (m_configurationData == null || !(dutyRosterEntry is ts_DataDutyRoster entry))
            {
                return true;
            }
            // Sums every bonus value row with the configured BonusId, so an entry booking the
            // bonus twice, for example 2 and 3, is compared as 5. With no matching row the sum is
            // 0.
            var value = entry.ZulagenWert.Where(z => z.BonusId == m_configurationData.BonusId).Sum(z => z.Value);
            if (!m_configurationData.PerformComparison(value))
            {
                return true;
            }
            warning = new DutyRosterEntryWarning(m_configurationData.Message, m_configurationData.Priority, m_configurationData.Color);
            return false;
        }

        public override IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData()
        {
            return new BonusValueValidationRuleConfiguration();
        }
    }
}
