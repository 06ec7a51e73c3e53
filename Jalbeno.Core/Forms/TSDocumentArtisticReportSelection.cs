using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Commands;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Forms;
using Unity;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Offers the registered artistic reports and builds the chosen one; the parameter "reporttype" (the report's
    /// full type name) chooses one directly.
    /// </summary>
    public class TSDocumentArtisticReportSelection : TSDocumentReportBase, IConfigurable<IDictionary<string, object>>
    {
        private readonly IUnityContainer m_container;
        private readonly Panel m_settingsControl;
        private readonly ComboBox m_cboReports;
        private readonly Panel m_reportSettings;
        private readonly List<KeyValuePair<string, string>> m_reportNames;
        private ITSDocumentArtisticReport m_report;

        public TSDocumentArtisticReportSelection(IUnityContainer container)
        {
            m_container = container;
            m_reportNames = container.Registrations.Where(r => r.RegisteredType == typeof(ITSDocumentArtisticReport) && r.Name != null)
                                     .Select(r => new KeyValuePair<string, string>(r.Name, r.MappedToType.Name))
                                     .ToList();
            m_cboReports = new ComboBox { Name = "cboReports", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", ValueMember = "Key" };
            m_cboReports.Items.AddRange(m_reportNames.Cast<object>().ToArray());
            m_cboReports.SelectedIndexChanged += (s, e) => SelectReport(((KeyValuePair<string, string>)m_cboReports.SelectedItem).Key);
            m_reportSettings = new Panel { Dock = DockStyle.Fill };
            m_settingsControl = new Panel();
            m_settingsControl.Controls.Add(m_reportSettings);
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
                SelectReport(reportType.ToString().Split(',')[0].Trim());
            }
        }

        public void SelectReport(string reportType)
        {
            if (m_report != null && m_report.GetType().FullName == reportType)
            {
                return;
            }
            m_report = m_container.Resolve<ITSDocumentArtisticReport>(reportType);
            m_reportSettings.Controls.Clear();
            var settings = (m_report as TSDocumentReportBase)?.SettingsControl;
            if (settings != null)
            {
                settings.Dock = DockStyle.Fill;
                m_reportSettings.Controls.Add(settings);
            }
            var index = m_reportNames.FindIndex(r => r.Key == reportType);
            if (m_cboReports.SelectedIndex != index)
            {
                m_cboReports.SelectedIndex = index;
            }
        }

        public override bool CreateFilter(out string msg)
        {
            if (m_report == null)
            {
                msg = "Choose a report.";
                return false;
            }
            if (!(m_report is TSDocumentReportBase))
            {
                msg = string.Format("The report {0} is not part of this installation.", m_report.GetType().FullName);
                return false;
            }
            return ((TSDocumentReportBase)m_report).CreateFilter(out msg);
        }

        protected override TsDocument CreateDocument()
        {
            return ((TSDocumentReportBase)m_report).BuildDocument(out _);
        }
    }
}
