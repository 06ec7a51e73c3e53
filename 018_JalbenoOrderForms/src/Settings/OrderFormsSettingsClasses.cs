// A class that OrderSharedModule registers but that belongs to another part of the program (not in this
// repository): only the type the registration needs.
namespace Jalbeno.Order.Forms.Settings
{
    public class OrderSettingsPage : Core.Configuration.IOptionsPage
    {
    }
}
