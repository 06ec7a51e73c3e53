using System.Windows.Forms;

namespace Jalbeno.Collective.Forms.Instruments
{
    // Registered by OrchesterModule (not in the first commit); their own members come with the part of the program
    // that holds them.

    public interface IInstrumentDetailViewPage
    {
    }

    public class GeneralInstrumentDetailsPage : UserControl, IInstrumentDetailViewPage
    {
    }

    public class InstrumentAttachmentsPage : UserControl, IInstrumentDetailViewPage
    {
    }

    public class InstrumentDetailViewController
    {
    }
}
