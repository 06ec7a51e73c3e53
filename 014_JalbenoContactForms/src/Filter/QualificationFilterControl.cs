/*
 * Lets the user filter persons by qualifications checked in a qualification tree. The tree is
 * filled for the Kontakt module on the first LoadData call only.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Controls.Filter;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;

namespace Jalbeno.Contact.Forms.Filter
{
    public class QualificationFilterControl : UserControl, IPersonsFilterControl
    {
        private bool m_isInitialized;

        private IContainer components;

        private ctrlQualificationTreeView ctrlQualificationTreeView1;

        public QualificationFilterControl()
        {
            InitializeComponent();
            // Set before any data is loaded. HasCondition treats an empty Qualifications list as
            // no condition and a null one as a condition.
            ctrlQualificationTreeView1.NoCheckedItemsAsEmptyList = true;
        }

        public void LoadData()
        {
            if (m_isInitialized)
                return;

            ctrlQualificationTreeView1.Fill(ts_Module.Kontakt);
            m_isInitialized = true;
        }

        public string Caption => Properties.Resources.QualificationFilterControl_Caption;

        public int Sort => 10;

        /// <summary>
        /// False until LoadData has filled the tree.
        /// </summary>
        public bool HasCondition => m_isInitialized && (ctrlQualificationTreeView1.Qualifications == null || ctrlQualificationTreeView1.Qualifications.Count > 0);

        /// <summary>
        /// Only unchecks the items: the tree stays filled and m_isInitialized stays set, so
        /// LoadData does not reload it.
        /// </summary>
        public void ResetFilter()
        {
            this.ctrlQualificationTreeView1.SetAllCheckState(false);
            this.ctrlQualificationTreeView1.Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(QualificationFilterControl));
            ctrlQualificationTreeView1 = new ctrlQualificationTreeView();
            SuspendLayout();
            resources.ApplyResources(ctrlQualificationTreeView1, "ctrlQualificationTreeView1");
            ctrlQualificationTreeView1.Name = "ctrlQualificationTreeView1";
            ctrlQualificationTreeView1.ShowBorder = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ctrlQualificationTreeView1);
            Name = "QualificationFilterControl";
            ResumeLayout(false);
        }
    }
}
