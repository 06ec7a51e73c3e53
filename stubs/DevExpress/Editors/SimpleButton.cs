// Stand-in for DevExpress.XtraEditors.SimpleButton (DevExpress is not served): a plain button.
namespace DevExpress.XtraEditors
{
    public class SimpleButton : System.Windows.Forms.Button
    {
    }
}
