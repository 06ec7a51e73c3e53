// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
using System;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A drop-down list of the data source's items; EditValue is the chosen item, null for none.
    /// </summary>
    public class LookUpEdit : System.Windows.Forms.ComboBox
    {
        public LookUpEdit()
        {
            DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            Properties = new RepositoryItemLookUpEdit(this);
        }

        public RepositoryItemLookUpEdit Properties { get; }

        public event EventHandler EditValueChanged;

        public event ButtonPressedEventHandler ButtonClick;

        public object EditValue
        {
            get => SelectedItem;
            set => SelectedItem = value;
        }

        /// <summary>
        /// What a click on one of the editor's buttons does.
        /// </summary>
        public void PerformClick(EditorButton button)
        {
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
        }

        internal void ApplyDataSource()
        {
            Items.Clear();
            if (Properties.DataSource is System.Collections.IEnumerable items)
                Items.AddRange(items.Cast<object>().ToArray());
            DisplayMember = Properties.Columns.FirstOrDefault()?.FieldName ?? string.Empty;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
