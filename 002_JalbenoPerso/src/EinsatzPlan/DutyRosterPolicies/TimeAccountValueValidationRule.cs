/*
 * Validation rule, with its XML-serializable configuration, that warns when the value one time
 * account's formula yields for a single duty roster entry meets a configured comparison.
 * Initialize looks up the account among the cached data objects by AccountId and prepares a lazily
 * resolved formula information repository. ValidateEntry computes the entry's value with the
 * calculation that matches the account's formula, then asks the configuration's PerformComparison
 * whether to warn. Formulas the switch does not handle, and results that cannot be turned into a
 * number, let the entry pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso.Properties;
using Jalbeno.Perso.Rapport;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies
{
    /// <summary>
    /// Configuration for <seealso cref="AccountValueValidationRule"/>
    /// </summary>
    [XmlRoot]
    public class AccountValueValidationRuleConfiguration : DutyRosterEntryValidationRuleConfigurationBase
    {
        /// <summary>
        /// TimeAccountId.
        /// </summary>
        [XmlAttribute]
        public int AccountId { get; set; }
        /// <summary>
        /// ComparisonValue
        /// </summary>
        [XmlAttribute]
        public double ComparisonValue { get; set; }
        /// <summary>
        /// ComparisonOperator.
        /// </summary>
        [XmlAttribute]
        public ComparisonPredicate ComparisonOperator { get; set; }
        /// <summary>
        /// Message
        /// </summary>
        [XmlAttribute]
        public string Message { get; set; }

        #region Methods

        /// <summary>
        /// Is called to validate a value against the ComparisonValue stored in Configuration.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <returns>Returns if the value fits the required condition.</returns>
        public bool PerformComparison(double value)
        {
            // The rule treats a true result as the warning condition, so the operator and value
            // describe when to warn rather than what is allowed.
            return ComparisonOperator.Evaluate(value, ComparisonValue);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Information about the current section.
        /// </summary>
        public override string ConfigurationInformation
        {
            get
            {
                // Builds the summary text from the operator's string form and the comparison
                // value; AccountId is not part of it.
                return string.Format(Resources.AccountValueValidationRuleConfiguration_ConfigurationInformation, ComparisonOperator.ConvertToString(), ComparisonValue);
            }
        }
        #endregion
    }
    /// <summary>
    /// Represents a validation of an time account entry.
    /// </summary>
    public class AccountValueValidationRule : DutyRosterEntryValidationRuleBase
    {
        public const string ValidationRuleId = "Jalbeno.AccountValueValidationRule";

        private AccountValueValidationRuleConfiguration m_configurationData;
        /// <summary>
        /// Stays null when no configuration was given, so a non-null account also means
        /// m_configurationData is set whenever ValidateEntry reaches the comparison.
        /// </summary>
        private ts_DataTimeAccount m_account;
        /// <summary>
        /// Lazy, so the repository is resolved only when a formula that needs it is actually
        /// validated.
        /// </summary>
        private Lazy<IFormulaInformationRepository> m_formulaInformationRepository;

        /// <summary>
        /// Returns the ValidationRuleId.
        /// </summary>
        public override string Id
        {
            get { return ValidationRuleId; }
        }

        /// <summary>
        /// Returns the Display name.
        /// </summary>
        public override string DisplayName
        {
            get { return Resources.AccountValueValidationRule_DisplayName; }
        }
        #region Methods

        public override void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration configurationData = null)
        {
            m_configurationData = (AccountValueValidationRuleConfiguration) configurationData;
            // The account is looked up only here; a change to AccountId after Initialize is not
            // picked up.
            m_account = m_configurationData == null ? null : DataClasses.DataObjectCache.Get<ts_DataTimeAccount>(m_configurationData.AccountId);
            m_formulaInformationRepository = new Lazy<IFormulaInformationRepository>(Dependency.Resolve<IFormulaInformationRepository>);
        }

        /// <summary>
        /// Validates a duty roaster entry.
        /// </summary>
        /// <param name="persoContract"></param>
        /// <param name="dutyRosterEntry">Entry to validate.</param>
        /// <param name="warning">ErrorMessage</param>
        /// <returns>Returns true if all is well.</returns>
        public override bool ValidateEntry(ts_DataContractDepartment persoContract, [CanBeNull] IDataDienstplanEintrag dutyRosterEntry, [CanBeNull] out IDutyRosterEntryWarning warning)
        {
            // Passes when no account was resolved or there is no entry; unlike the other rules
            // here, entries without working time are still evaluated.
            if (m_account == null || dutyRosterEntry == null)
            {
                warning = null;
                return true;
            }

            double value;
            switch (m_account.Formula)
            {
                case ts_DataTimeAccount.eFormula.ZulageFeiertag:
                    // Tariff settings of the requested type are read for persoContract's contract
                    // and passed to the matching calculation.
                    value = RapportFormelZulagenTaeglich.GetTimeBonus(dutyRosterEntry, m_account.GetTimeAccountTarifSettings<BonusTimeSettings>(persoContract.Contract));
                    break;
                case ts_DataTimeAccount.eFormula.BonusZwischenSchichten:
                    value = RapportFormelZulagenTaeglich.GetTimeBetweenStartEndOfwork(dutyRosterEntry, m_account.GetTimeAccountTarifSettings<TimeBetweenStartEndOfworkSettings>(persoContract.Contract));
                    break;
                case ts_DataTimeAccount.eFormula.ZulageFormelUala:
                case ts_DataTimeAccount.eFormula.ZuschlagIntervall1:
                case ts_DataTimeAccount.eFormula.ZulageHandOUala:
                    // If no formula information exists, the value is 0 and is still compared, so a
                    // condition that 0 meets still produces a warning.
                    var formulaInfo = m_formulaInformationRepository.Value.GetInformation(m_account.Formula);
                    if (formulaInfo == null)
                    {
                        value = 0;
                        break;
                    }

                    // Uses the formula settings of the contract type's report column bound to this
                    // account; with no such column, null settings are passed.
                    var formulaColumn = dutyRosterEntry.Contract.ContractType.Rapport.RapportColumns.FirstOrDefault(r => r.TimeAccount == m_account);

                    var result = formulaInfo.GetValue(dutyRosterEntry, m_account, formulaColumn?.FormulaSettingsObject);

                    // Converts the result to a number. A double or int is used directly, a
                    // RapportEntry gives its Value, and a CostUnitValue list is summed: values 1.5
                    // and 2 give 3.5, and an empty list gives 0. Any other result, including null,
                    // lets the entry pass.
                    switch (result)
                    {
                        case double doubleResult:
                            value = doubleResult;
                            break;

                        case int intResult:
                            value = intResult;
                            break;

                        case RapportEntry rapportEntryResult:
                            value = rapportEntryResult.Value;
                            break;

                        case List<CostUnitValue> listResults:
                            value = listResults.Sum(n => n.Value);
                            break;

                        default:
                            warning = null;
                            return true;
                    }

                    break;

                case ts_DataTimeAccount.eFormula.ZuschlagInkonvenienzzeit:
                    // Uses the contract type's Perso parameters directly rather than account
                    // tariff settings.
                    value = RapportFormelZulagenTaeglich.GetInkonvenien(dutyRosterEntry, persoContract.Contract.ContractType.PersoParameter);
                    break;
                case ts_DataTimeAccount.eFormula.ZuschlagWorkingOnHoliday:
                    // Without holiday settings for the contract no value can be computed, so the
                    // entry passes.
                    var holidaySettings = m_account.GetTimeAccountTarifSettings<HolidaySettings>(persoContract.Contract);
                    if (holidaySettings == null)
                    {
                        warning = null;
                        return true;
                    }
                    value = RapportFormelZulagenTaeglich.WorkingOnHolydayMinutes(dutyRosterEntry, holidaySettings);
                    break;
                case ts_DataTimeAccount.eFormula.NachtzulageProTag:
                    var timeSum = 0.0;
                    // The bonus is wrapped in a RapportEntry built with the account's IsMinute
                    // flag, and that entry's Value is what gets compared.
                    var bonusPerDay = RapportFormelZulagenTaeglich.GetShiftsPerDayBonus(dutyRosterEntry,
                        m_account.GetTimeAccountTarifSettings<ShiftsPerDayBonusSettings>(persoContract.Contract), true, ref timeSum);
                    value = new RapportEntry(bonusPerDay, m_account.IsMinute).Value;
                    break;
                case ts_DataTimeAccount.eFormula.TageOderStundenOvertimeNachZeitschwelle:
                    // The contract type's settings for this account are cast directly to
                    // DailyOvertimeSettings.
                    var dailyOvertimeSettings =
                        (DailyOvertimeSettings) persoContract.Contract.ContractType.PersoParameter.GetTimeAccountTarifSettings(m_account);
                    value = RapportFormelOvertimeBonus.GetDailyTime(dutyRosterEntry, dailyOvertimeSettings);
                    break;
                default:
                    warning = null;
                    return true;
            }
            if (!m_configurationData.PerformComparison(value))
            {
                warning = null;
                return true;
            }

            // Every formula ends in the same warning, which carries the configured Message,
            // Priority and Color.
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
            get { return typeof(AccountValueValidationRuleConfiguration); }
        }

        /// <summary>
        /// If the validation rule has an extended configuration.
        /// </summary>
        public override bool HasExtendedConfiguration
        {
            get { return true; }
        }

        public bool NeedsBonus
        {
            // True only for ZulageFormelUala; false when no account was resolved.
            get { return m_account?.Formula == ts_DataTimeAccount.eFormula.ZulageFormelUala; }
        }

        /// <summary>
        /// Returns a new configuration instance.
        /// </summary>
        /// <returns>New configuration instance.</returns>
        public override IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData()
        {
            return new AccountValueValidationRuleConfiguration();
        }
        #endregion
    }
}
