using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Forms.ExtendetPeriodPicker;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Travel.Forms.Properties;
using Jalbeno.Travel.Print;
using Global = Jalbeno.DataClasses.Global;

namespace Jalbeno.Travel.Forms.Accommodation {
    /// <summary>
    /// Druckt Unterkünfte Termine im angegebenen Zeitraum
    /// </summary>
    public partial class AccommodationManagementPrintForm : Form {
        private readonly IMessageService m_messageService;
        private readonly IDocumentOutputService m_documentOutputService;

        /// <summary>
        /// Erzeugt eine neue Instanz dieser Klasse
        /// </summary>
        /// <param name="messageService">Ein <see cref="IMessageService"/>-Objekt</param>
        /// <param name="documentOutputService">Ein <see cref="IDocumentOutputService"/>-Objekt</param>
        public AccommodationManagementPrintForm(IMessageService messageService, IDocumentOutputService documentOutputService) {
            m_messageService = messageService;
            m_documentOutputService = documentOutputService;

            InitializeComponent();

            // The designer also creates this form, and the template lookup needs the global cache,
            // so it runs only at runtime.
            if (DesignUtilities.InDesignMode) { return; }

            InitializeTemplateSelector();
        }

        /// <summary>
        /// Der aktuelle Zeitraum
        /// </summary>
        public DatePeriod Period { get; set; }

        /// <summary>
        /// Die aktuell gefilterten Unterkünfte
        /// </summary>
        public IList<ts_DataLocation> Apartments { get; set; }

        /// <summary>
        /// Initialisiert die Vorlagendatenauswahl
        /// </summary>
        private void InitializeTemplateSelector() {
            // Only templates of the accommodation dispo report type are offered.
            var templates = Global.ts_evt.BasicCache.GetData_C<ts_DataTemplate_C>(Global.ts_BasicData.Templates).Where(t => t.ReportType == ts_DataTemplate.ReportTypes.DefaultPrinter_DispoUnterkunft).ToList();
            cboTemplate.SetData("Name", templates);

            cboTemplate.Properties.NullText = Resources.AccommodationManagementPrintForm_Template_NullValuePrompt;

            // A template is preselected only when exactly one matches. With none or several, the
            // field stays empty and shows the prompt until the user picks one, and OK is refused.
            if (templates.Count == 1) {
                cboTemplate.EditValue = templates[0];
            }
        }

        /// <summary>
        /// Handelt den <see name="Control.Click" />-Ereignis vom <see langword="btnCancel" />-Control
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses</param>
        /// <param name="e">Die Ereignisdaten</param>
        private void btnCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handelt den <see name="Control.Click" />-Ereignis vom <see langword="btnOk" />-Control
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses</param>
        /// <param name="e">Die Ereignisdaten</param>
        private void btnOk_Click(object sender, EventArgs e) {
            if (!ValidateData()) { return; }

            // The cast cannot see null here, because ValidateData has already rejected an empty
            // template.
            PrintDocument(extendedSeasonPeriodPicker.Period, (ts_DataTemplate)cboTemplate.EditValue);

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Druckt das Dokument
        /// </summary>
        /// <param name="period">Der zu druckende Zeitraum</param>
        /// <param name="editValue">Die zu verwendende Formularvorlage</param>
        private void PrintDocument(Zeitraum period, ts_DataTemplate editValue) {
            // Loading and merging run inside the callback, which receives the target file name
            // from the output service.
            m_documentOutputService.SaveDocument(ts_FileTools.FileFormat.Word, string.Empty, fileName => {
                TravelStepFilter travelStepFilter = new TravelStepFilter {
                    Period = period,
                    PreloadContractsAndPersons = true,
                    Apartments = Apartments
                };

                // All steps of the period and apartments are loaded, then only overnight stays are
                // kept for the document.
                var travelSteps = new ts_DataTravelStep_C(Global.ts_evt.aktConnection, travelStepFilter).Where(t => t.StepType.IsOvernightStay).ToList();

                var converter = new AccommodationManagementDocumentDataConverter(new AccommodationManagementDocumentData(period, travelSteps));

                var templateStream = m_documentOutputService.GetTemplateStream(editValue, true);

                // The converter supplies both the merge field prefix and the data for the
                // template's fields and tables.
                WordTools.Save(WordTools.CreateMailMergeWithTablesDocument(templateStream, converter.FieldNamePrefix, converter, new NoOpConverterFactory(), null, false), fileName);
            }, false, null, true);
        }

        /// <summary>
        /// Überprüft die Benutzereingabe
        /// </summary>
        /// <returns>Ergebnis der Überprüfung</returns>
        private bool ValidateData() {
            if (cboTemplate.EditValue == null) {
                m_messageService.ShowError(Resources.AccommodationManagementPrintForm_ValidateData_TemplateMissing);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handelt den <see name="Control.Load" />-Ereignis vom <see cref="AccommodationManagementPrintForm" />-Control
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses</param>
        /// <param name="e">Die Ereignisdaten</param>
        private void AccommodationManagementPrintForm_Load(object sender, EventArgs e) {
            // Period only seeds the picker and must be assigned before the form is shown. The
            // printed range is whatever the picker holds when OK is pressed.
            extendedSeasonPeriodPicker.Period = Period.ToDate_DateTimePeriod();
        }
    }
}
