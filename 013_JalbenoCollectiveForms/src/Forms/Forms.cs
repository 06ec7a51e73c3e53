using System.Windows.Forms;
using Jalbeno.Core.Forms;

namespace Jalbeno.Collective.Forms.Forms
{
    // Registered by the ensemble modules of this part (not in the first commit); their own members come with the part
    // of the program that holds them.

    public class DepartmentInfoProductionPage : UserControl, IProductionPage
    {
    }
}
