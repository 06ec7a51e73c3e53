// Stand-in for the DevExpress WinForms controls (not served): the settings of editors with buttons.
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public enum EditValueTypeCollection { CSV, List }

    public class RepositoryItemButtonEdit : RepositoryItem, ISupportInitialize
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public string NullText { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
