using System.Xml.Serialization;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies
{
	/// <summary>
	/// Serialized to XML with every setting stored as an attribute; ConfigurationInformation is
	/// excluded because it is derived from the other values.
	/// </summary>
	[XmlRoot]
	public class BonusValueValidationRuleConfiguration : DutyRosterEntryValidationRuleConfigurationBase
	{
		#region Properties

		[XmlIgnore]
		public override string ConfigurationInformation
		{
			get
			{
				// Summary text for the configuration: the operator as text followed by the
				// comparison value.
				return string.Format(Resources.BonusValueValidationRuleConfiguration_ConfigurationInformation_Warnung_wenn__0___1_,
					ComparisonOperator.ConvertToString(), ComparisonValue);
			}
		}
		/// <summary>
		/// BonusId.
		/// </summary>
		[XmlAttribute]
		public int BonusId { get; set; }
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
			// The entry value is the left operand and the configured value the right, so "greater
			// than 5" holds for 7.
			return ComparisonOperator.Evaluate(value, ComparisonValue);
		}
		#endregion
	}
}
