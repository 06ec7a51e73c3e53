/*
 * Validation rule that warns when the running total of a configured time account, as of a duty
 * roster entry's date, meets the configured comparison. Initialize builds a sum list for the
 * manager's department and contracts for that account. ValidateEntry reads the total for the
 * entry's contract, adjusts it to the entry's date by walking the contract's duty roster row, and
 * compares the result. Only the ZulageStundenRollendCount formula contributes per-entry values, so
 * day-by-day adjustment matters only for that formula.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso.Properties;
using Jalbeno.Perso.Rapport;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies
{
    /// <summary>
    /// Represents a validation based on the summed value of a time account.
    /// </summary>
    public class DutyRosterSumValueValidationRule : DutyRosterEntryValidationRuleBase
    {
        #region Private Members
        private IDutyRosterManager m_dutyRosterManager;
        private DutyRosterSumValueValidationRuleConfiguration m_configurationData;

        #endregion

        #region Constants

        public const string ValidationRuleId = "Jalbeno.DutyRosterSumValueValidationRule";

        #endregion

        #region Properties

        public override string Id
        {
            get { return ValidationRuleId; }
        }

        /// <summary>
        /// See <seealso cref="IDutyRosterEntryValidationRule.DisplayName"/>
        /// </summary>
        public override string DisplayName
        {
            get { return Resources.DutyRosterSumValueValidationRule_DisplayName; }
        }
        #endregion

        [CanBeNull]
        private DienstplanSummenListe m_sums;

        #region Methods
        public override void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration configurationData = null)
        {
            m_dutyRosterManager = dutyRosterManager;
            m_configurationData = (DutyRosterSumValueValidationRuleConfiguration) configurationData;

            if (m_configurationData == null ||
                m_configurationData.TimeAccount == null)
            {
                return;
            }

            // Without a configuration or a time account no sum list is built; m_sums stays null
            // and ValidateEntry then passes every entry.
            m_sums = new DienstplanSummenListe(dutyRosterManager.Department, dutyRosterManager.Contracts, m_configurationData.TimeAccount, dutyRosterManager.FormulaSunday, false);
        }

        /// <summary>
        /// Validates a duty roaster entry.
        /// </summary>
        /// <param name="dutyRosterEntry">Entry to validate.</param>
        /// <param name="persoContract"></param>
        /// <param name="warning">ErrorMessage</param>
        /// <returns>Returns true if all is well.</returns>
        public override bool ValidateEntry(ts_DataContractDepartment persoContract, [CanBeNull] IDataDienstplanEintrag dutyRosterEntry, [CanBeNull] out IDutyRosterEntryWarning warning)
        {
            var timeAccount = m_configurationData?.TimeAccount;
            // A true result from PerformComparison marks the warning condition; every early exit
            // below returns true with no warning.
            if (dutyRosterEntry == null ||
                !dutyRosterEntry.HasArbeitszeit() ||
                m_sums == null ||
                m_configurationData == null ||
                timeAccount == null)
            {
                warning = null;
                return true;
            }

            double sum;
            // The row belongs to the contract passed in, and its day indexes drive both walks
            // below; the total itself is looked up for the entry's own contract.
            var dutyRosterRow = m_dutyRosterManager.GetDutyRosterRow(persoContract);

            var currentSum = m_sums.GetSum(dutyRosterEntry.Contract, timeAccount);
            if (currentSum.Period.ContainsDate(dutyRosterEntry.Date))
            {
                // Within the covered period the full total is checked first; if it does not meet
                // the condition, the entry passes without any per-day work.
                if (!m_configurationData.PerformComparison(currentSum.Sum))
                {
                    warning = null;
                    return true;
                }


                sum = currentSum.Sum;
                // Rolling does change the sum, need to calculate string by entry.
                if (timeAccount.Formula == ts_DataTimeAccount.eFormula.ZulageStundenRollendCount)
                {
                    var indexOfPeriodEnd = dutyRosterRow.GetIndexOfDate(currentSum.Period.End);
                    var indexOfEntry = dutyRosterRow.GetIndexOfDate(dutyRosterEntry.Date);

                    double previousValue = 0;
                    // Walks backwards from the period end to the entry, subtracting each later
                    // day's value. Sum ends as the total through the entry's date, and
                    // previousValue ends as the entry's own value. Example: total 10, days 28 to
                    // 30 worth 2, 3 and 1, entry on day 28: sum goes 10, 9, 6, previousValue ends
                    // at 2, and 6 is compared.
                    for (var i = indexOfPeriodEnd; i >= indexOfEntry; i--)
                    {
                        var dutyRosterEntryForDate = dutyRosterRow[i];
                        sum = sum - previousValue;
                        previousValue = CalculateSumValue(dutyRosterEntryForDate, timeAccount);
                    }

                    // An entry that adds nothing itself raises no warning, even if the running
                    // total meets the condition.
                    if (previousValue == 0 ||
                        !m_configurationData.PerformComparison(sum))
                    {
                        warning = null;
                        return true;
                    }

                }
            }
            else
            {
                sum = currentSum.Sum;

                // The entry lies outside the covered period. The values of the days from the day
                // after the period end through the entry are added to the total, and summedValue
                // ends as the entry's own value. Example: total 10, entry two days after the
                // period end, days worth 2 and 3: sum becomes 15 and summedValue 3.
                var indexOfPeriodEnd = dutyRosterRow.GetIndexOfDate(currentSum.Period.End.AddDays(1));
                var indexOfEntry = dutyRosterRow.GetIndexOfDate(dutyRosterEntry.Date);

                double summedValue = 0;
                for (var i = indexOfPeriodEnd; i <= indexOfEntry; i++)
                {
                    var dutyRosterEntryForDate = dutyRosterRow[i];
                    summedValue = CalculateSumValue(dutyRosterEntryForDate, timeAccount);
                    sum = sum + summedValue;
                }

                // For formulas other than ZulageStundenRollendCount, CalculateSumValue yields 0,
                // so summedValue is 0 and this branch never warns for them.
                if (summedValue == 0 ||
                    !m_configurationData.PerformComparison(sum))
                {
                    warning = null;
                    return true;
                }
            }

            warning = new DutyRosterEntryWarning(
                m_configurationData.Message,
                priority: m_configurationData.Priority,
                color: m_configurationData.Color);
            return false;
        }

        /// <summary>
        /// The System.Type of the configuration.
        /// </summary>
        public override Type ConfigurationType
        {
            get { return typeof(DutyRosterSumValueValidationRuleConfiguration); }
        }

        /// <summary>
        /// If the validation rule has an extended configuration.
        /// </summary>
        public override bool HasExtendedConfiguration
        {
            get { return true; }
        }

        /// <summary>
        /// Calculates the summed value depending on the time account used.
        /// </summary>
        /// <param name="dutyRosterEntry">Duty roaster entry</param>
        /// <param name="timeAccount">Used time account.</param>
        /// <returns>Value to add to the sum.</returns>
        private static double CalculateSumValue([CanBeNull] IDataDienstplanEintrag dutyRosterEntry, ts_DataTimeAccount timeAccount)
        {
            // A null entry counts as 0, as does any formula other than ZulageStundenRollendCount.
            if (dutyRosterEntry == null)
                return 0;

            switch (timeAccount.Formula)
            {
                case ts_DataTimeAccount.eFormula.ZulageStundenRollendCount:
                    return RapportFormelZulagenTaeglich.GetTBZ(dutyRosterEntry, timeAccount, dutyRosterEntry.Contract.ContractType.PersoParameter, null);

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns a new configuration instance.
        /// </summary>
        /// <returns>New configuration instance.</returns>
        [NotNull]
        public override IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData()
        {
            return new DutyRosterSumValueValidationRuleConfiguration();
        }

        #endregion
    }
}
