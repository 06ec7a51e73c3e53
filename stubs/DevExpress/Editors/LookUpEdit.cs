// Stand-in for DevExpress.XtraEditors.LookUpEdit (DevExpress is not served): a drop-down list on a ComboBox whose
// EditValue is the chosen item of the data source (null for none).
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEdit : ComboBox
    {
        private bool m_filling;

        public LookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            Properties.Changed += (s, e) => Fill();
        }

        public RepositoryItemLookUpEdit Properties { get; } = new RepositoryItemLookUpEdit();

        public event EventHandler EditValueChanged;

        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>
        /// What a click on one of the editor's buttons does.
        /// </summary>
        public void PerformClick(EditorButton button)
        {
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
        }

        /// <summary>
        /// The whole data-source item is the value here and ValueMember is ignored, unlike
        /// DevExpress, where EditValue holds the ValueMember field of the chosen row.
        /// </summary>
        public object EditValue
        {
            get { return SelectedItem; }
            set
            {
                if (Equals(SelectedItem, value))
                {
                    return;
                }
                // A value that is not in the data source is added to the list here, whereas the
                // DevExpress LookUpEdit adds nothing to its list.
                if (value != null && !Items.Contains(value))
                {
                    Items.Add(value);
                }
                SelectedItem = value;
                if (value == null)
                {
                    SelectedIndex = -1;
                }
            }
        }

        private void Fill()
        {
            var selected = SelectedItem;
            m_filling = true;
            DisplayMember = Properties.DisplayMember ?? Properties.Columns.FirstOrDefault()?.FieldName ?? string.Empty;
            Items.Clear();
            if (Properties.DataSource is IEnumerable items)
            {
                Items.AddRange(items.Cast<object>().ToArray());
            }
            if (selected != null && Items.Contains(selected))
            {
                SelectedItem = selected;
            }
            m_filling = false;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!m_filling)
            {
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
