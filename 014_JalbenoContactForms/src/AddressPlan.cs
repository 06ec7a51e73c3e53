/*
 * Builds the address plan report for the document preview. It reads the plan and both filters from
 * its settings control and hands generation to a resolved AddressPlanGenerator, whose progress it
 * relays. User settings are loaded when the preview appears and saved before it closes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Warnings;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Classes;
using Jalbeno.Kontakt;
using Jalbeno.Kontakt.Addressplan;

namespace Jalbeno.Contact.Forms
{
    [UsedImplicitly]
    public class AddressPlan :
        TSDocumentReportBase
    {
        #region private fields

        [NotNull]
        private readonly ctrlAddressPlan m_settingsControl;
        [NotNull]
        private readonly AddressPlanGenerator m_planGenerator;
        private ts_DataAddressPlan m_plan;
        private PersonFilter m_personFilter;
        private PlanFilter m_planFilter;

        #endregion

        #region constructor

        public AddressPlan()
        {
            m_settingsControl = new ctrlAddressPlan();
            // The generator comes from the dependency container, and its progress event is wired
            // once here for the lifetime of this report.
            m_planGenerator = Dependency.Resolve<AddressPlanGenerator>();
            m_planGenerator.ProgressChanged += m_planGenerator_ProgressChanged;
        }

        #endregion

        #region methods

        /// <summary>
        /// The plan only decides whether a document is generated; without a plan an empty
        /// TsDocument is returned.
        /// </summary>
        protected override TsDocument CreateDocument()
        {
            m_plan = m_settingsControl.Plan;
            if (m_plan != null)
            {
                // The filters used here are the ones captured by the latest CreateFilter call and
                // are still null before any such call.
                return m_planGenerator.CreateDocument(m_planFilter, m_personFilter);
            }
            return new TsDocument();
        }

        #endregion

        #region event handling

        private void m_planGenerator_ProgressChanged(object sender, StatusChangedEventArgs e)
        {
            OnProgressChanged(e.ProgressPercentage, e.StatusInfo);
        }

        protected override void OnBeforePreviewClosing(CancelEventArgs e)
        {
            // Settings are saved before the base closing logic runs, so they are stored even if
            // the base handler then sets Cancel.
            m_settingsControl.SaveUserSettings();
            base.OnBeforePreviewClosing(e);
        }

        protected override void OnPreviewShown()
        {
            m_settingsControl.LoadUserSettings();
            base.OnPreviewShown();
        }

        #endregion

        #region properties

        public override string Caption
        {
            get { return Properties.Resources.AddressplanCaption; }
        }

        public override Control SettingsControl
        {
            get { return m_settingsControl; }
        }

        public override Image IconImage
        {
            get { return ImageResources.Addresslist; }
        }

        #endregion

        /// <summary>
        /// Snapshots both filters from the current control state; it always succeeds with an empty
        /// message.
        /// </summary>
        public override bool CreateFilter(out string msg)
        {
            m_personFilter = m_settingsControl.GetPersonFilter(false);
            m_planFilter = m_settingsControl.GetPlanFilter();
            msg = string.Empty;
            return true;
        }
    }
}
