// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : System.ComponentModel.ISupportInitialize
    {
        private readonly CheckEdit m_edit;

        public RepositoryItemCheckEdit(CheckEdit edit)
        {
            m_edit = edit;
        }

        public string Caption
        {
            get => m_edit.Text;
            set => m_edit.Text = value;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
