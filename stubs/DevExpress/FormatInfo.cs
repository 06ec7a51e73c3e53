// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
    }
}
