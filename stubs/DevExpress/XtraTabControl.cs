// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
namespace DevExpress.XtraTab
{
    public class XtraTabControl : System.Windows.Forms.TabControl, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
