using System.Windows.Forms;
using Jalbeno.Core.Forms;

namespace Jalbeno.Collective.Forms.Insurances
{
    // Registered by OrchesterModule (not in the first commit); its own members come with the part of the program that
    // holds it.

    public class ctrlInsuranceGrid : UserControl, IPersonTabControl
    {
    }
}
