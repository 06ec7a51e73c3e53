/*
 * Handles every profile object as a ts_DataOrderExportPlan. The plan supplies the export name and
 * provider name, SaveChanges calls the plan's Save, RejectChanges does nothing, and
 * GetAvailablePages throws NotSupportedException.
 */
using System;
using System.Collections.Generic;

using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Order.Forms.Export
{
	public class EditOrderExportProfileDialogController : IEditExportProfileController
	{
		#region IEditExportProfileController Members

		public IEnumerable<IExportProfileSettingsPage> GetAvailablePages(object profile)
		{
			throw new NotSupportedException();
		}

		public string GetExportName(object profile)
		{
			// A profile of any other type throws InvalidCastException here, in GetProviderName and
			// in SaveChanges.
			return ((ts_DataOrderExportPlan)profile).Name;
		}

		public string GetProviderName(object profile)
		{
            return ((ts_DataOrderExportPlan)profile).PlanArtName;
		}

		public void RejectChanges(object exportProfile)
		{
		}

		public void SaveChanges(object exportProfile)
		{
            ((ts_DataOrderExportPlan)exportProfile).Save();
		}

		#endregion
	}
}
