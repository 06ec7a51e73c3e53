using System.Windows.Forms;

namespace Jalbeno.Collective.Forms.Tours
{
    // Registered by OrchesterModule (not in the first commit); their own members come with the part of the program
    // that holds them.

    public interface ITourDetailsPage
    {
    }

    public class TourInventoryPage : UserControl, ITourDetailsPage
    {
    }
}
