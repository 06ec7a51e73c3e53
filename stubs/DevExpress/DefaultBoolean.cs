// Stand-in for DevExpress.Utils.DefaultBoolean (DevExpress WinForms), on plain .NET.
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }
}
