// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
        }
    }
}
