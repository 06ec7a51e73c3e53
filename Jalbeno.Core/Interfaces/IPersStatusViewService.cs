using System.Windows.Forms;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Dialogs about the statuses of persons.
    /// </summary>
    public interface IPersStatusViewService
    {
        /// <summary>
        /// Shows the status for editing; true when it was saved.
        /// </summary>
        bool OpenPersStatusDetailsDialog(ts_DataPersStatus persStatus, IWin32Window owner = null);
    }
}
