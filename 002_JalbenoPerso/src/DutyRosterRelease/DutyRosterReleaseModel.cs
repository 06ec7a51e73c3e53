/*
 * Carries the data shown for one duty roster status change: the source and target states, the
 * period, the department and the user making the change.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.DutyRosterRelease
{
	public class DutyRosterReleaseModel
	{
		#region Properties

		[ItemCanBeNull]
		public IEnumerable<ts_DataDutyRosterPeriodStatus> SourceStates { get; set; }

		public ts_DataDutyRosterPeriodStatus TargetState { get; set; }

		public Zeitraum Period { get; set; }

		public ts_DataDepartment Department { get; set; }
		/// <summary>
		/// Computed from the clock on every read, so two reads can differ and the time is never
		/// stored.
		/// </summary>
		public DateTime ChangeDateTime => DateTime.Now;

		public ts_DataPerson ChangeUser { get; set; }
		#endregion
	}
}
