/*
 * Exposes a duty roster release model to the converter framework. A static table of named fields
 * computes text from the model's department, states and change time. A static table of prefixed
 * sub-converters hands the change user, department and period to their own converters. Both tables
 * are built once per type and shared by every instance through the Fields and SubConverter
 * overrides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.AttributeClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.DutyRosterRelease
{
	public class DutyRosterReleaseConverter : ConverterBase<DutyRosterReleaseModel>
	{
		public DutyRosterReleaseConverter(DutyRosterReleaseModel data)
			: base(data)
		{
		}

		public override string FieldNamePrefix => "DutyRoosterReleasePeriod.";

		#region Converter fields
		/// <summary>
		/// Keyed by each field's Name with the default comparer, so keys are case-sensitive and a
		/// duplicate name would make type initialization throw. sourceStatus joins the states with
		/// ", " and shows "-" for a null item, so states A, null, B give "A, -, B"; a null
		/// collection gives an empty string.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> ConverterFieldsLookup = new IConverterField[]
			{
	new DynamicConverterField<DutyRosterReleaseModel>("departmentname", Resources.DutyRosterReleaseConverter_Departmentname_Description, (m, s) => m.Department.DutyRosterHeaderName),
				new DynamicConverterField<DutyRosterReleaseModel>("departmentshortname", Resources.DutyRosterReleaseConverter__DepartmentShortName_Description, (m, s) => m.Department.Name),


				new DynamicConverterField<DutyRosterReleaseModel>("sourceStatus", Resources.DutyRosterReleaseConverter_SourceStatus_Description, (m, s) =>
					m.SourceStates == null ? string.Empty : m.SourceStates.JoinToString(", ", ss=> ss==null ? "-" : ss.Name)),

				new DynamicConverterField<DutyRosterReleaseModel>("targetStatus", Resources.DutyRosterReleaseConverter_TargetStatus_Description, (m, s) => m.TargetState != null ? m.TargetState.Name : string.Empty),
				new DynamicDateTimeConverterField<DutyRosterReleaseModel>("changedate", Resources.DutyRosterReleaseConverter_ChangeDate_Description, m => m.ChangeDateTime, "d")

			}.ToDictionary(f => f.Name, f => f);

		/// <summary>
		/// Keys are compared case-insensitively. Each factory copes with a null model: ChangeUser
		/// falls back to ContactConverter(null), or to an EmptyConverter when only the user is
		/// null, and Period falls back to a new Zeitraum.
		/// </summary>
		private static readonly Dictionary<string, Func<DutyRosterReleaseModel, IConverter>> SubConverterLookup = new Dictionary<string, Func<DutyRosterReleaseModel, IConverter>>(
			StringComparer.OrdinalIgnoreCase)
		{
			{ "ChangeUser.", a => a == null ? (IConverter) new ContactConverter(null) : a.ChangeUser == null ? (IConverter) new EmptyConverter(string.Empty) : new ContactConverter(a.ChangeUser) },
			{ "Department.", a => a == null ? new DepartmentConverter(null) : new DepartmentConverter(a.Department) },
			{ "Period.", a => new PeriodConverter(a == null ? new Zeitraum() : a.Period) }
		};

		public override Dictionary<string, IConverterField> Fields => ConverterFieldsLookup;
		#endregion

		public override Dictionary<string, Func<DutyRosterReleaseModel, IConverter>> SubConverter => SubConverterLookup;

	}
}
