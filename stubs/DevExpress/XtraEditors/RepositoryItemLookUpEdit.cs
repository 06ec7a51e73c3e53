// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit (DevExpress WinForms, not served): the
// settings of a LookUpEdit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItem, ISupportInitialize
    {
        private object m_dataSource;

        internal event EventHandler DataSourceChanged;

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public List<LookUpColumnInfo> Columns { get; } = new List<LookUpColumnInfo>();

        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                DataSourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        public string NullText { get; set; }

        public string NullValuePrompt { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
