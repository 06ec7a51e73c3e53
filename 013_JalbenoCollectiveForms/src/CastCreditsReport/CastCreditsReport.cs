/*
 * Exposes the cast credits report to the report framework. When a document is requested, it reads
 * the current choices from the settings control and hands them, with the selected Period, to the
 * builder, then returns the builder's finished document. Both collaborators are lazy, so neither
 * is created until the settings panel or the document is first needed, and later runs reuse the
 * same builder instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Tools;
namespace Jalbeno.Collective.Forms.CastCreditsReport
{
	internal class CastCreditsReport : TSDocumentReportBase, ITSDocumentArtisticReport, ITSDocumentReport
	{
		private readonly Lazy<CastCreditsReportSettingsControl> m_settingsControl;
		private  readonly Lazy<CastCreditsReportBuilder> m_builder;
		public CastCreditsReport(Lazy<CastCreditsReportSettingsControl> settingsControl, Lazy<CastCreditsReportBuilder> builder)
		{
			m_settingsControl = settingsControl;
			m_builder = builder;
		}

		protected override Framework.Document.TsDocument CreateDocument()
		{
			// Reading Value here creates the settings control if the panel was never shown.
			var _settngs = m_settingsControl.Value.GetSettings();
			// Period must be set beforehand, because the builder prints it in the header.
			m_builder.Value.CreateDocument(Period, _settngs);
			return m_builder.Value.Document;
		}
		public override string Caption => Properties.Resources.ServiceCreditsReport_Caption;
		public string Area => Properties.Resources.CalculateForcastReport_Area;
		public Zeitraum Period { get; set; }
		public bool AllowFreePeriodSelection => true;
		public IList<ts_DataOwnerGroup> OwnerGroups { get; set; }
		public void OnSeasonChanged(ts_DataSeason season)
		{
		}
		public IList<ts_Module> Module => new List<ts_Module> { ts_Module.Dispo };
		public ts_DataPermission.ts_PermissionArea? PermissionArea => null;
		public IList<Tuple<Zeitraum, string, ts_DataSeason>> GetPeriod()
		{
			return null;
		}
		Control ITSDocumentReport.SettingsControl => m_settingsControl.Value;
	}
}
