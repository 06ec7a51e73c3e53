// Stand-in for the DevExpress WinForms controls (not served): a list of the data source's items with check boxes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public class CheckedListBoxItem
    {
        public CheckedListBoxItem(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public CheckState CheckState { get; set; }

        public override string ToString() => Value?.ToString() ?? string.Empty;
    }

    public class CheckedListBoxItemCollection : List<CheckedListBoxItem>
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        private object m_dataSource;

        internal event System.EventHandler ItemsChanged;

        public EditValueTypeCollection EditValueType { get; set; }

        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();

        /// <summary>
        /// Setting it makes one unchecked item of each element.
        /// </summary>
        public object DataSource
        {
            get => m_dataSource;
            set
            {
                m_dataSource = value;
                Items.Clear();
                Items.AddRange(((IEnumerable)value ?? new object[0]).Cast<object>().Select(v => new CheckedListBoxItem(v)));
                ItemsChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The check list fills the control's own area and is always shown, unlike the DevExpress
    /// CheckedComboBoxEdit, which shows an edit box whose check list opens in a drop-down.
    /// </summary>
    public class CheckedComboBoxEdit : UserControl
    {
        private readonly CheckedListBox m_list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public CheckedComboBoxEdit()
        {
            Controls.Add(m_list);
            Properties.ItemsChanged += (s, e) =>
            {
                m_list.Items.Clear();
                foreach (var item in Properties.Items)
                {
                    m_list.Items.Add(item, item.CheckState == CheckState.Checked);
                }
            };
            m_list.ItemCheck += (s, e) => ((CheckedListBoxItem)m_list.Items[e.Index]).CheckState = e.NewValue;
        }

        public RepositoryItemCheckedComboBoxEdit Properties { get; } = new RepositoryItemCheckedComboBoxEdit();

        /// <summary>
        /// Unchecks all items.
        /// </summary>
        public void ClearChecks()
        {
            for (var i = 0; i < m_list.Items.Count; i++)
            {
                m_list.SetItemChecked(i, false);
            }
        }
    }
}
