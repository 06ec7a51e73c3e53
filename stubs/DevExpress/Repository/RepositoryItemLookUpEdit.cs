// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
using System.Collections.Generic;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : System.ComponentModel.ISupportInitialize
    {
        private readonly LookUpEdit m_edit;
        private object m_dataSource;

        public RepositoryItemLookUpEdit(LookUpEdit edit)
        {
            m_edit = edit;
            Buttons = new EditorButtonCollection();
        }

        public List<LookUpColumnInfo> Columns { get; } = new List<LookUpColumnInfo>();

        public EditorButtonCollection Buttons { get; }

        public bool ShowHeader { get; set; }

        public string NullText { get; set; }

        public string NullValuePrompt { get; set; }

        public bool NullValuePromptShowForEmptyValue { get; set; }

        public object DataSource
        {
            get => m_dataSource;
            set
            {
                m_dataSource = value;
                m_edit.ApplyDataSource();
            }
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
