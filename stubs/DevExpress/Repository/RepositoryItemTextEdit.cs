// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : System.ComponentModel.ISupportInitialize
    {
        private readonly TextEdit m_edit;

        public RepositoryItemTextEdit(TextEdit edit)
        {
            m_edit = edit;
        }

        public bool ReadOnly
        {
            get => m_edit.ReadOnly;
            set => m_edit.ReadOnly = value;
        }

        public MaskProperties Mask { get; } = new MaskProperties();

        public FormatInfo EditFormat { get; } = new FormatInfo();

        internal string DisplayFormatString => Mask.UseMaskAsDisplayFormat ? Mask.EditMask : null;

        public void BeginInit() { }

        public void EndInit() { }
    }
}
