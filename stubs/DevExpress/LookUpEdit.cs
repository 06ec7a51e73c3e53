// Stand-in for the DevExpress WinForms controls (not served): a drop-down list of the data source's items; EditValue is
// the chosen item.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        private object m_dataSource;

        public event EventHandler DataSourceChanged;

        public object DataSource
        {
            get => m_dataSource;
            set
            {
                m_dataSource = value;
                DataSourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class LookUpEdit : ComboBox
    {
        public LookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties.DataSourceChanged += (s, e) =>
            {
                Items.Clear();
                Items.AddRange(((IEnumerable)Properties.DataSource ?? new object[0]).Cast<object>().ToArray());
            };
            SelectedIndexChanged += (s, e) => EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public RepositoryItemLookUpEdit Properties { get; } = new RepositoryItemLookUpEdit();

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get => SelectedItem;
            set => SelectedItem = value;
        }
    }
}
