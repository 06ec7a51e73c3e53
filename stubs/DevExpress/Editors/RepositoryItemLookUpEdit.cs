// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit (DevExpress is not served): the settings of a
// look-up editor.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : ISupportInitialize
    {
        private object m_dataSource;
        private string m_displayMember;

        internal event EventHandler Changed;

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public List<LookUpColumnInfo> Columns { get; } = new List<LookUpColumnInfo>();

        /// <summary>
        /// DropDownRows, ShowHeader and the null text settings are only stored and nothing here
        /// reads them, whereas DevExpress uses them to draw the editor.
        /// </summary>
        public int DropDownRows { get; set; }

        public bool ShowHeader { get; set; }

        public string NullText { get; set; }

        public string NullValuePrompt { get; set; }

        public bool NullValuePromptShowForEmptyValue { get; set; }

        public DevExpress.Utils.DefaultBoolean AllowNullInput { get; set; }

        public string ValueMember { get; set; }

        public string DisplayMember
        {
            get { return m_displayMember; }
            set
            {
                m_displayMember = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
