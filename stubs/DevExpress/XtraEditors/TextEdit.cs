// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
using System;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A text box whose EditValue keeps the bound value until the user types.
    /// </summary>
    public class TextEdit : System.Windows.Forms.TextBox
    {
        private object m_editValue;
        private bool m_setting;

        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }

        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get => m_editValue;
            set
            {
                m_editValue = value;
                m_setting = true;
                Text = value is IFormattable f && !string.IsNullOrEmpty(Properties.DisplayFormatString) ? f.ToString(Properties.DisplayFormatString, null) : value?.ToString() ?? string.Empty;
                m_setting = false;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_setting)
                return;
            m_editValue = Text;
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
