using System.Windows.Forms;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms;

namespace Jalbeno.Collective.Forms.Management
{
    // Registered by OrchesterModule (not in the first commit); their own members come with the part of the program
    // that holds them.

    public class OrchestraSettingsPage : UserControl, IOptionsPage
    {
    }

    public class InstrumentManagementView : ViewBase
    {
    }
}
