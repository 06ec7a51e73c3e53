using System.Xml.Serialization;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies
{
	[XmlRoot]
	public class DutyRosterSumValueValidationRuleConfiguration : DutyRosterEntryValidationRuleConfigurationBase
	{
		private ts_DataTimeAccount m_timeAccount;

		#region Properties

		/// <summary>
		/// TimeAccountId.
		/// </summary>
		[XmlAttribute]
		public int TimeAccountId { get; set; }

		/// <summary>
		/// Lazily loaded from the basic cache by id. Ids of 0 or less, or an unknown id, give null.
		/// </summary>
		[CanBeNull]
		[XmlIgnore]
		public ts_DataTimeAccount TimeAccount
		{
			get
			{
				// A failed lookup is not cached, so it is tried again on every access.
				if (m_timeAccount == null && TimeAccountId > 0)
				{
					m_timeAccount = ts_evt.BasicCache.GetDataByPrimaryKeyOrDefault<ts_DataTimeAccount>(ts_BasicData.TimeAccount, TimeAccountId);
				}

				return m_timeAccount;
			}
			set
			{
				// Assigning null is ignored, so the stored account and its id can never be cleared
				// through this setter.
				if (value != null)
				{
					m_timeAccount = value;
					TimeAccountId = value.TimeAccountId;
				}
			}
		}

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
		#endregion

		#region Methods

		/// <summary>
		/// Is called to validate a value against the ComparisonValue stored in Configuration.
		/// </summary>
		/// <param name="value">Value to check.</param>
		/// <returns>Returns if the value fits the required condition.</returns>
		public bool PerformComparison(double value)
		{
			return ComparisonOperator.Evaluate(value, ComparisonValue);
		}

		/// <summary>
		/// Information about the current section.
		/// </summary>
		public override string ConfigurationInformation
		{
			get
			{
				// When the account cannot be resolved, its name is formatted as empty.
				return string.Format(Resources.DutyRosterSumValueValidationRuleConfiguration_ConfigurationInformation, TimeAccount?.Name, ComparisonOperator.ConvertToString(), ComparisonValue);
			}
		}
		#endregion
	}
}
