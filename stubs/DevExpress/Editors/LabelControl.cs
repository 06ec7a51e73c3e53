// Stand-in for DevExpress.XtraEditors.LabelControl (DevExpress is not served): a plain label.
namespace DevExpress.XtraEditors
{
    public class LabelControl : System.Windows.Forms.Label
    {
    }
}
