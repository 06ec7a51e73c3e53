using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.Collective.Forms.Properties;
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.Forms.PerformanceListReport
{
    /// <summary>
    /// Report listing the performances of a period with the cast per work area.
    /// </summary>
    public class PerformanceListReport : TSDocumentReportBase, ITSDocumentArtisticReport, ITSDocumentReport
    {
        private readonly Lazy<PerformanceListReportSettingsControl> _mSettingsControl;
        private readonly Lazy<PerformanceListReportBuilder> _mBuilder;
        private readonly IMessageService _mMessageService;

        /// <summary>
        /// The caption of the report (human readable name) used for the tree in the report help overview.
        /// </summary>
        public override string Caption => Resources.PerformanceListReport_Caption;

        /// <summary>
        /// Returns the predefined periods of the report; this report has none.
        /// </summary>
        /// <returns />
        public IList<Tuple<Zeitraum, string, ts_DataSeason>> GetPeriod()
        {
            // Returning null rather than an empty list signals that only the free period selection
            // applies.
            return null;
        }

        /// <summary>
        /// The descriptive area of the report (example: ensemble / preparation plan) .
        /// </summary>
        public string Area => Resources.PerformanceListReport_Area;

        /// <summary>
        /// Period of the report.
        /// </summary>
        public Zeitraum Period { get; set; }

        /// <summary>
        /// Allows a free selection of the period.
        /// </summary>
        public bool AllowFreePeriodSelection => true;

        /// <summary>
        /// Owner groups of the report.
        /// </summary>
        public IList<ts_DataOwnerGroup> OwnerGroups { get; set; }

        /// <summary>
        /// Property to define if the report is useful for ensemble or orchestra module, or independent
        /// </summary>
        public IList<ts_Module> Module => new List<ts_Module> { ts_Module.Ensemble, ts_Module.Orchestra };

        /// <summary>
        /// Property to define if the report is useful for all work areas,
        /// or a specific permission area (e.g. for performance related reports)
        /// </summary>
        public ts_DataPermission.ts_PermissionArea? PermissionArea => null;

        /// <summary>
        /// Defines a UI for setting options which are displayed in the print dialog
        /// </summary>
        [NotNull]
        public override Control SettingsControl => _mSettingsControl.Value;

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceListReport"/> class.
        /// </summary>
        public PerformanceListReport(
            Lazy<PerformanceListReportSettingsControl> settingsControl,
            Lazy<PerformanceListReportBuilder> builder,
            IMessageService messageService)
        {
            _mSettingsControl = settingsControl;
            _mBuilder = builder;
            _mMessageService = messageService;
        }

        /// <summary>
        /// Checks the settings before building; without a department or a selected work area an
        /// empty document is returned after an information message, so the builder never runs.
        /// </summary>
        protected override TsDocument CreateDocument()
        {
            PerformanceListReportSettings settings = _mSettingsControl.Value.GetSettings();

            // Department must be checked first because the builder reads its OwnerGroup and Name
            // unconditionally.
            if (settings.Department == null)
            {
                _mMessageService.ShowInformation(Resources.PerformanceListReport_NoDepartmentSelectedMessage);
                return new TsDocument();
            }

            // Assumes WorkAreas is never null; an empty list means nothing would be listed, so the
            // user is told instead.
            if (settings.WorkAreas.Count == 0)
            {
                _mMessageService.ShowInformation(Resources.PerformanceListReport_NoWorkAreaSelectedMessage);
                return new TsDocument();
            }

            // Period is passed as set by the print dialog; the builder formats it into the header.
            return _mBuilder.Value.GetDocument(Period, settings);
        }

        /// <summary>
        /// The report keeps no season-dependent state, so a season change needs no action.
        /// </summary>
        public void OnSeasonChanged(ts_DataSeason season)
        {
        }
    }
}
