using System.ComponentModel;
using System.Windows.Forms;

namespace Jalbeno.Core.Regions
{
    /// <summary>
    /// A page of a details view or dialog, showing its PageModel.
    /// </summary>
    public interface IPage
    {
        string Caption { get; }

        UserControl PageControl { get; }

        object PageModel { get; set; }

        int OrderIndex { get; }

        void OnBeforeClosing(CancelEventArgs args);

        void OnClose();

        void RequestRefresh();
    }
}
