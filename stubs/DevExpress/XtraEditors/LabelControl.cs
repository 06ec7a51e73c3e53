// Stand-in for DevExpress.XtraEditors.LabelControl (DevExpress WinForms, not served).
namespace DevExpress.XtraEditors
{
    public class LabelControl : System.Windows.Forms.Label
    {
    }
}
