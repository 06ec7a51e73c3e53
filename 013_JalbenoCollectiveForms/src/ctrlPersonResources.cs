/*
 * A person tab that lists and edits the person's instrument resources through an embedded
 * InstrumentsGridControl. Setting Person reloads the grid: edit rights come from the current
 * user's resource write permission, and the instrument list is read for that person. Saving goes
 * through the grid.
 */
namespace Jalbeno.Collective.Forms
{
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Jalbeno.Collective.Forms.Instruments;
    using Jalbeno.Core.Commands;
    using Jalbeno.Core.Forms;
    using Jalbeno.Core.Interfaces;
    using Jalbeno.Collective.Instruments;
    using Jalbeno.DataClasses.Dispo;
    using Jalbeno.DataClasses.Global;
    using Jalbeno.DataClasses.Personal;

    public partial class ctrlPersonResources : UserControl, IPersonTabControl {
        private ts_DataPerson m_person;

        public ctrlPersonResources(ICommandService commandService, IInstrumentService instrumentService) {
            // Must run first, because InitializeComponent creates instrumentsGridControl, which
            // the next lines configure.
            InitializeComponent();

            instrumentsGridControl.CommandService = commandService;
            instrumentsGridControl.InstrumentService = instrumentService;
            this.instrumentsGridControl.ShowInsuranceValueButton = false;
        }

        private void InitializeResources() {
            // Editing, adding and deleting are all granted or denied together by this one
            // permission check.
            bool allowEditing = ts_evt.Security.User.CanWriteResources();
            this.instrumentsGridControl.AllowEditing = allowEditing;
            this.instrumentsGridControl.AllowAddNew = allowEditing;
            this.instrumentsGridControl.AllowDelete = allowEditing;
            this.instrumentsGridControl.Person = Person;
            // A null person gives an empty list, not null; otherwise the person's instruments are
            // read over the current connection on every call.
            this.instrumentsGridControl.Instruments = Person == null
                ? new System.Collections.Generic.List<ts_DataInstrumentResourceObject>(0)
                : new ts_DataInstrumentResourceObject_C(ts_evt.aktConnection, this.Person).ToList();
        }

        public ts_DataPerson Person {
            get {
                return m_person;
            }
            // Each assignment, even of the same person, re-reads the instruments and resets the
            // grid.
            set {
                m_person = value;
                InitializeResources();
            }
        }

        #region IPersonTabControl Members

        public void Save() {
            this.instrumentsGridControl.Save();
        }

        public void SaveSettings()
        {
            // There are no settings to persist, and RejectChanges below is empty too; only Save
            // acts, through the grid.
            return;
        }

        public void RejectChanges() {
        }

        public IPersonControl ParentContainer {
            get;
            set;
        }

        #endregion

        #region IPersonControl Members

        public string Caption {
            get {
                return Properties.Resources.ctrlPersonResources_Caption;
            }
        }

        public int Sort {
            get {
                return 5;
            }
        }

        public bool HasReadPermission {
            get {
                return true;
            }
        }

        #endregion

        public Image Image {
            get {
                return null;
            }
        }

        /// <summary>
        /// Opens the compiled help file at the topic named after the control; for example, Name
        /// "ctrlPersonResources" gives ctrlPersonResources.htm.
        /// </summary>
        private void ctrlResources_HelpRequested(object sender, HelpEventArgs hlpevent) {
            Help.ShowHelp(this, "jalbeno.chm", this.Name + ".htm");
        }
    }
}
