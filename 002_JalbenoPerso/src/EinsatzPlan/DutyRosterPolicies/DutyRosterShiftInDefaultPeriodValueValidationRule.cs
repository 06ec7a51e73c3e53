/*
 * Validation rule that warns when none of a duty roster entry's working periods starts inside one
 * of the department's default shift begin periods. Entries without working time always pass, as do
 * departments with no default periods configured. The configuration object, set by Initialize or
 * created by GetNewConfigurationData, supplies the Priority and Color used when the warning text
 * is built.
 */
using System.Drawing;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies
{
	public class DutyRosterShiftInDefaultPeriodValueValidationRule : DutyRosterEntryValidationRuleBase
	{
		#region Private Members

		private DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration m_configurationData;

		#endregion

		#region Constants

		public const string ValidationRuleId = "Jalbeno.DutyRosterShiftInDefaultPeriodValueValidationRule";

		#endregion

		#region Properties

		public override string Id
		{
			get { return ValidationRuleId; }
		}

		public override string DisplayName
		{
			get { return Resources.DutyRosterShiftInDefaultPeriodValueValidationRule_DisplayName; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Only the configuration is kept; this rule does not use the duty roster manager.
		/// </summary>
		public override void Initialize(IDutyRosterManager dutyRosterManager, IDutyRosterEntryValidationRuleConfiguration configurationData = null)
		{
			m_configurationData = (DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration) configurationData;
		}

		/// <summary>
		/// Passes as soon as any period start falls inside a default shift period. Only when every
		/// period misses does it build a warning listing the default periods joined with "/".
		/// Building that warning reads the configuration, so one must have been supplied or created
		/// first.
		/// </summary>
		public override bool ValidateEntry(ts_DataContractDepartment persoContract, [CanBeNull] IDataDienstplanEintrag dutyRosterEntry, [CanBeNull] out IDutyRosterEntryWarning warning)
		{
			if (dutyRosterEntry == null ||
			    !dutyRosterEntry.HasArbeitszeit())
			{
				warning = null;
				return true;
			}

			var departmentWorkingTimeSettings = dutyRosterEntry.Contract.ContractPerso.WorkArea.Department.DepartmentWorkingTimeSettings;
			if (departmentWorkingTimeSettings.DefaultShiftBeginPeriods.Count == 0)
			{
				warning = null;
				return true;
			}

			var periods = dutyRosterEntry.GetPeriods();

			foreach (var period in periods)
			{
				if (departmentWorkingTimeSettings.IsInDefaultShiftPeriod(period.Start))
				{
					warning = null;
					return true;
				}
			}

			warning = new DutyRosterEntryWarning(
				string.Format(Resources.DutyRosterShiftInDefaultPeriodValueValidationRule_ValidateEntryFailed_ShiftStartInvalid, departmentWorkingTimeSettings.DefaultShiftBeginPeriods.JoinToString("/", n => n.ToString()),
					m_configurationData.Priority,
					m_configurationData.Color),
				10);
			return false;
		}

		public override System.Type ConfigurationType
		{
			get { return typeof (DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration); }
		}

		public override bool HasExtendedConfiguration
		{
			get { return false; }
		}

		[NotNull]
		public override IDutyRosterEntryValidationRuleConfiguration GetNewConfigurationData()
		{
			// Stored as well as returned, so later warnings read this same instance.
			m_configurationData = new DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration();
			return m_configurationData;
		}
		#endregion
	}

	/// <summary>
	/// Apart from the base class it adds no settings, so its summary text is empty.
	/// </summary>
	public class DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration : DutyRosterEntryValidationRuleConfigurationBase
	{
		public override string ConfigurationInformation
		{
			get { return string.Empty; }
		}
	}
}
