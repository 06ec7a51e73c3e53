/*
 * Lets the user pick one of the artistic reports registered by name in the Unity container, pick
 * its period, and build its document. Choosing a report, from the combo box or through Configure,
 * resolves it by name, fills the period list from GetPeriod, shows the date pickers when a free
 * period is allowed, and swaps in the report's settings control. Period changes from the list or
 * the pickers all end in SetPeriod. CreateFilter builds the document and CreateDocument only
 * returns it, so CreateFilter has to run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.ExtendetPeriodPicker;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Tools;
using Unity;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Offers the registered artistic reports and builds the chosen one; the parameter "reporttype" (the report's
    /// full type name) chooses one directly. The chosen report gets its period from its predefined periods or, where
    /// it allows a free one, from a start and an end (at first the current week), and the season of the period.
    /// </summary>
    public class TSDocumentArtisticReportSelection : TSDocumentReportBase, IConfigurable<IDictionary<string, object>>
    {
        private readonly IUnityContainer m_container;
        private readonly Panel m_settingsControl;
        private readonly ComboBox m_cboReports;
        private readonly Panel m_reportSettings;
        private readonly List<KeyValuePair<string, string>> m_reportNames;
        private readonly ComboBox m_cboPeriods;
        private readonly DateTimePicker m_dtpStart;
        private readonly DateTimePicker m_dtpEnd;
        private readonly ExtendedPeriodPickerTools m_freePeriod;
        private ITSDocumentArtisticReport m_report;
        private ITSDocumentArtisticReport m_seasonReport;
        private ts_DataSeason m_season;
        private TsDocument m_document;

        public TSDocumentArtisticReportSelection(IUnityContainer container)
        {
            m_container = container;
            // Only named registrations of ITSDocumentArtisticReport are offered. The registration
            // name becomes the entry's key and is later passed to Resolve; the mapped type's short
            // name is what the user sees.
            m_reportNames = container.Registrations.Where(r => r.RegisteredType == typeof(ITSDocumentArtisticReport) && r.Name != null)
                                     .Select(r => new KeyValuePair<string, string>(r.Name, r.MappedToType.Name))
                                     .ToList();
            m_cboReports = new ComboBox { Name = "cboReports", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", ValueMember = "Key" };
            m_cboReports.Items.AddRange(m_reportNames.Cast<object>().ToArray());
            // When the user picks an entry, SelectReport receives that entry's registration name
            // as the key.
            m_cboReports.SelectedIndexChanged += (s, e) => SelectReport(((KeyValuePair<string, string>)m_cboReports.SelectedItem).Key);
            m_reportSettings = new Panel { Dock = DockStyle.Fill };
            m_cboPeriods = new ComboBox { Name = "cboPeriods", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Item2", Visible = false };
            m_cboPeriods.SelectedIndexChanged += (s, e) => SelectPeriod();
            m_dtpStart = new DateTimePicker { Name = "dtpStart", Dock = DockStyle.Top, Format = DateTimePickerFormat.Short, Visible = false };
            m_dtpEnd = new DateTimePicker { Name = "dtpEnd", Dock = DockStyle.Top, Format = DateTimePickerFormat.Short, Visible = false };
            // The PeriodChanged handler is attached only after this initial period is set, so
            // setting it here cannot call SelectFreePeriod.
            m_freePeriod = new ExtendedPeriodPickerTools(m_dtpStart, m_dtpEnd) { Period = new Zeitraum(DateTime.Today.GetFirstDayInWeek(), DateTime.Today.GetLastDayInWeek()) };
            m_freePeriod.PeriodChanged += (s, e) => SelectFreePeriod();
            // Controls are added with the filling panel first. The later-added top controls are
            // docked first, so from the top they stack as report combo, periods, start, end, and
            // the report settings fill the rest.
            m_settingsControl = new Panel();
            m_settingsControl.Controls.Add(m_reportSettings);
            m_settingsControl.Controls.Add(m_dtpEnd);
            m_settingsControl.Controls.Add(m_dtpStart);
            m_settingsControl.Controls.Add(m_cboPeriods);
            m_settingsControl.Controls.Add(m_cboReports);
        }

        public override string Caption => (m_report as TSDocumentReportBase)?.Caption ?? "Artistic report";

        public override Control SettingsControl => m_settingsControl;

        public IEnumerable<string> ReportTypes => m_reportNames.Select(r => r.Key);

        public ITSDocumentArtisticReport SelectedReport => m_report;

        public void Configure(IDictionary<string, object> parameters)
        {
            if (parameters.TryGetValue("reporttype", out var reportType) && reportType != null)
            {
                // Keeps only the part before the first comma, so an assembly-qualified name such
                // as "Ns.Report, Assembly" becomes "Ns.Report".
                SelectReport(reportType.ToString().Split(',')[0].Trim());
            }
        }

        public void SelectReport(string reportType)
        {
            // Skips resolving when the current report's full type name equals the given key, so
            // its period list and settings control stay as they are.
            if (m_report != null && m_report.GetType().FullName == reportType)
            {
                return;
            }
            m_report = m_container.Resolve<ITSDocumentArtisticReport>(reportType);
            // A null period list is treated as empty: the combo is hidden and the free period, if
            // allowed, is applied instead.
            var periods = m_report.GetPeriod() ?? new List<Tuple<Zeitraum, string, ts_DataSeason>>();
            m_dtpStart.Visible = m_dtpEnd.Visible = m_report.AllowFreePeriodSelection;
            m_cboPeriods.Visible = periods.Count > 0;
            m_cboPeriods.Items.Clear();
            m_cboPeriods.Items.AddRange(periods.Cast<object>().ToArray());
            if (periods.Count > 0)
            {
                // Items.Clear left no selection, so selecting index 0 raises SelectedIndexChanged
                // and SelectPeriod applies the first predefined period.
                m_cboPeriods.SelectedIndex = 0;
            }
            else
            {
                SelectFreePeriod();
            }
            m_reportSettings.Controls.Clear();
            var settings = (m_report as ITSDocumentReport)?.SettingsControl;
            if (settings != null)
            {
                settings.Dock = DockStyle.Fill;
                m_reportSettings.Controls.Add(settings);
            }
            // Brings the combo in line when the report was chosen through Configure. When the user
            // chose it, the index already matches and the combo is not set again, which keeps the
            // change handler from running once more.
            var index = m_reportNames.FindIndex(r => r.Key == reportType);
            if (m_cboReports.SelectedIndex != index)
            {
                m_cboReports.SelectedIndex = index;
            }
        }

        private void SelectPeriod()
        {
            if (!(m_cboPeriods.SelectedItem is Tuple<Zeitraum, string, ts_DataSeason> period))
            {
                return;
            }
            if (m_report.AllowFreePeriodSelection)
            {
                // Copies a predefined period into the pickers when they are shown, so a later free
                // edit starts from it.
                m_freePeriod.Period = period.Item1;
            }
            SetPeriod(period.Item1, period.Item3);
        }

        private void SelectFreePeriod()
        {
            if (m_report != null && m_report.AllowFreePeriodSelection && m_freePeriod.Period is Zeitraum period)
            {
                // For a free period, the season is the first one overlapping it, looked up from
                // the period rather than chosen by the user.
                SetPeriod(period, ts_DataSeason_C.GetFirstOverlappingSeasons(period));
            }
        }

        /// <summary>
        /// Sets the report's period; tells the report the season when it has not had it yet.
        /// </summary>
        private void SetPeriod(Zeitraum period, ts_DataSeason season)
        {
            m_report.Period = period;
            // Compares seasons by SeasonId, null-safe, so two objects of the same season count as
            // unchanged. A newly chosen report always gets the call, even for the same season.
            // Example: moving from one week to the next inside one season only sets Period.
            if (m_seasonReport != m_report || season?.SeasonId != m_season?.SeasonId)
            {
                m_seasonReport = m_report;
                m_season = season;
                m_report.OnSeasonChanged(season);
            }
        }

        public override bool CreateFilter(out string msg)
        {
            if (m_report == null)
            {
                msg = "Choose a report.";
                return false;
            }
            // Only reports deriving from TSDocumentReportBase can build a document; other
            // implementations are refused with their type name.
            if (!(m_report is TSDocumentReportBase))
            {
                msg = string.Format("The report {0} is not part of this installation.", m_report.GetType().FullName);
                return false;
            }
            // The document is built and kept here; a null result means failure, and msg carries
            // the reason given by BuildDocument.
            m_document = ((TSDocumentReportBase)m_report).BuildDocument(out msg);
            return m_document != null;
        }

        /// <summary>
        /// The chosen report's document, built with its filter read once in CreateFilter.
        /// </summary>
        protected override TsDocument CreateDocument()
        {
            return m_document;
        }
    }
}
