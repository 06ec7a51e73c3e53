// Stand-in for DevExpress.XtraEditors.LookUpEdit (DevExpress WinForms, not served): a drop-down list of the data
// source's items showing DisplayMember, with the editor buttons beside it. EditValue is the selected item, or its
// ValueMember when one is set.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class LookUpEdit : UserControl
    {
        private readonly ComboBox m_combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false };
        private bool m_loading;

        public event ButtonPressedEventHandler ButtonClick;

        public event EventHandler EditValueChanged;

        public LookUpEdit()
        {
            Height = 21;
            Controls.Add(m_combo);
            Controls.Add(m_buttons);
            Properties.Buttons.Changed += (s, e) => UpdateButtons();
            Properties.DataSourceChanged += (s, e) => UpdateItems();
            m_combo.SelectedIndexChanged += (s, e) =>
            {
                if (!m_loading)
                    EditValueChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public RepositoryItemLookUpEdit Properties { get; } = new RepositoryItemLookUpEdit();

        [Bindable(true)]
        public object EditValue
        {
            get
            {
                var item = m_combo.SelectedItem;
                return item == null || string.IsNullOrEmpty(Properties.ValueMember) ? item : GetMember(item, Properties.ValueMember);
            }
            set
            {
                var item = m_combo.Items.Cast<object>().FirstOrDefault(i => Equals(string.IsNullOrEmpty(Properties.ValueMember) ? i : GetMember(i, Properties.ValueMember), value));
                if (item == m_combo.SelectedItem)
                    return;
                m_combo.SelectedItem = item;
                if (item == null)
                    m_combo.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Presses an editor button as a click on it does.
        /// </summary>
        public void PerformClick(EditorButton button)
        {
            ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
        }

        private void UpdateItems()
        {
            var value = EditValue;
            m_loading = true;
            try
            {
                m_combo.Items.Clear();
                if (Properties.DataSource is IEnumerable items)
                    m_combo.Items.AddRange(items.Cast<object>().ToArray());
                m_combo.DisplayMember = Properties.DisplayMember;
                EditValue = value;
            }
            finally
            {
                m_loading = false;
            }
            if (!Equals(value, EditValue))
                EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateButtons()
        {
            m_buttons.Controls.Clear();
            foreach (var editorButton in Properties.Buttons.Where(b => b.Kind != ButtonPredefines.Combo && b.Visible))
            {
                var button = new Button { Text = Caption(editorButton), Width = 24, Height = Height, Margin = Padding.Empty, Font = new System.Drawing.Font(Font.FontFamily, 7f), Enabled = editorButton.Enabled, Tag = editorButton };
                button.Click += (s, e) => PerformClick((EditorButton)((Button)s).Tag);
                m_buttons.Controls.Add(button);
            }
        }

        private static string Caption(EditorButton button)
        {
            if (!string.IsNullOrEmpty(button.Caption))
                return button.Caption;
            switch (button.Kind)
            {
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Delete: return "x";
                case ButtonPredefines.Ellipsis: return "...";
                default: return button.Kind.ToString();
            }
        }

        private static object GetMember(object item, string member)
        {
            return TypeDescriptor.GetProperties(item)[member]?.GetValue(item);
        }
    }
}
