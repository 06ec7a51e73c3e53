/*
 * Previews a report's document as plain text and saves it as Word, Excel or PDF. Configure with
 * the view configuration must come first: it resolves the report type, routes its progress to the
 * status label and docks its settings control, and the parameters overload then passes on to that
 * report. CreateDocument builds and keeps the document and renders it, with tables in padded
 * columns. Saving reuses the kept document or builds one, and closing asks the report through
 * BeforePreviewClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Documents;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Services;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Views
{
    /// <summary>
    /// The document preview: creates the configured report, shows its settings, builds its document, shows it and
    /// saves it through the document output.
    /// </summary>
    public class TsDocumentPreviewView : ViewBase, IConfigurable<IViewConfiguration>, IConfigurable<IDictionary<string, object>>
    {
        /// <summary>
        /// The order matches the save dialog's filter entries, so the 1-based FilterIndex minus one
        /// picks the format: a FilterIndex of 2 gives Xlsx.
        /// </summary>
        private static readonly ts_FileTools.FileFormat[] s_formats = { ts_FileTools.FileFormat.Word, ts_FileTools.FileFormat.Xlsx, ts_FileTools.FileFormat.PDF };

        private readonly IMessageService m_messageService;
        private readonly IDocumentOutputService m_documentOutputService;
        private readonly Panel m_settingsPanel;
        private readonly TextBox m_preview;
        private readonly Label m_status;
        private TSDocumentReportBase m_report;

        public TsDocumentPreviewView(IMessageService messageService, IDocumentOutputService documentOutputService)
        {
            m_messageService = messageService;
            m_documentOutputService = documentOutputService;

            m_preview = new TextBox { Name = "txtPreview", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };
            m_settingsPanel = new Panel { Name = "pnlSettings", Dock = DockStyle.Fill, AutoScroll = true };
            var btnCreate = new Button { Name = "btnCreate", Text = "Create", Dock = DockStyle.Top };
            var btnSave = new Button { Name = "btnSave", Text = "Save...", Dock = DockStyle.Top };
            m_status = new Label { Name = "lblStatus", Dock = DockStyle.Bottom, Height = 20 };
            btnCreate.Click += (s, e) => CreateDocument();
            btnSave.Click += (s, e) => SaveDocument();
            var left = new Panel { Dock = DockStyle.Left, Width = 320 };
            left.Controls.Add(m_settingsPanel);
            left.Controls.Add(btnSave);
            left.Controls.Add(btnCreate);
            left.Controls.Add(m_status);
            // The preview is added first so it fills whatever the left panel and splitter leave.
            // The splitter, docked after the left panel, sits on its right edge and resizes it.
            Controls.Add(m_preview);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(left);
            // Tells the report its preview is shown once the view has loaded; nothing happens if
            // Configure has not yet set a report.
            Load += (s, e) => m_report?.PreviewShown();
        }

        public TSDocumentReportBase Report => m_report;

        public TsDocument Document { get; private set; }

        public override string Title => m_report?.Caption ?? Text;

        public void Configure(IViewConfiguration configuration)
        {
            var reportType = ((TsDocumentPreviewViewConfiguration)configuration).ReportType;
            m_report = (TSDocumentReportBase)Dependency.Resolve(TypeTools.GetType(reportType));
            // Report progress updates the status label; CreateDocument clears the label after a
            // successful build.
            m_report.ProgressChanged += (s, e) => m_status.Text = e.StatusInfo;
            Text = m_report.Caption;
            var settings = m_report.SettingsControl;
            if (settings != null)
            {
                settings.Dock = DockStyle.Fill;
                m_settingsPanel.Controls.Add(settings);
            }
        }

        public void Configure(IDictionary<string, object> parameters)
        {
            (m_report as IConfigurable<IDictionary<string, object>>)?.Configure(parameters);
        }

        public TsDocument CreateDocument()
        {
            // On failure the earlier Document and preview text stay. A warning is shown only if
            // the report gave a message.
            var document = m_report.BuildDocument(out string msg);
            if (document == null)
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    m_messageService.ShowWarning(msg);
                }
                return null;
            }
            Document = document;
            m_preview.Text = Render(document);
            m_status.Text = string.Empty;
            return document;
        }

        /// <summary>
        /// Asks for the file and its format and writes the document, built first if it is not yet.
        /// </summary>
        private void SaveDocument()
        {
            // Builds the document only if none exists; a document built earlier is saved as it is,
            // even if the settings have changed since.
            if (Document == null && CreateDocument() == null)
            {
                return;
            }
            using (var dialog = new SaveFileDialog { Filter = "Word (*.docx)|*.docx|Excel (*.xlsx)|*.xlsx|PDF (*.pdf)|*.pdf", FileName = m_report.Caption })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // Math.Max guards against a FilterIndex of 0, which then picks Word.
                var file = SaveDocument(dialog.FileName, s_formats[Math.Max(dialog.FilterIndex, 1) - 1]);
                // Shows the path returned by the output service in the status label.
                m_status.Text = file;
            }
        }

        public string SaveDocument(string fileName, ts_FileTools.FileFormat format)
        {
            return m_documentOutputService.Save(Document, fileName, format);
        }

        public override bool CanClose()
        {
            var e = new CancelEventArgs();
            // A report that sets Cancel keeps the view open; without a report, the view can always
            // close.
            m_report?.BeforePreviewClosing(e);
            return !e.Cancel;
        }

        /// <summary>
        /// Texts as lines, tables in columns as wide as their widest cell.
        /// </summary>
        private static string Render(TsDocument document)
        {
            var text = new StringBuilder();
            foreach (var element in document.Elements)
            {
                if (element is TextElement textElement)
                {
                    text.AppendLine(textElement.Text);
                }
                else if (element is TableElement table)
                {
                    // The width of column i is the longest DisplayText in that column over all
                    // rows, or 0 for a table without rows. Example: cells "ab" and "abcd" give a
                    // width of 4, so "ab" is padded to "ab  ".
                    var widths = table.Cols.Select((c, i) => table.Rows.Select(r => r.Cells[i].DisplayText.Length).DefaultIfEmpty(0).Max()).ToArray();
                    foreach (var row in table.Rows)
                    {
                        // Cells are joined with " | ", and the trailing spaces of the last column
                        // are trimmed.
                        text.AppendLine(string.Join(" | ", row.Cells.Select((c, i) => c.DisplayText.PadRight(widths[i]))).TrimEnd());
                    }
                }
                // A blank line follows every element, whether text or table.
                text.AppendLine();
            }
            return text.ToString();
        }
    }
}
