// Stand-in for DevExpress.XtraEditors.SimpleButton (DevExpress WinForms, not served).
namespace DevExpress.XtraEditors
{
    public class SimpleButton : System.Windows.Forms.Button
    {
    }
}
