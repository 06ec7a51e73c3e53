using Jalbeno.Core.Forms.TaskDialog;

namespace Jalbeno.Core.Forms.Interfaces
{
    /// <summary>
    /// Shows task dialogs.
    /// </summary>
    public interface ITaskDialogService
    {
        TaskDialogResult ShowTaskDialog(TaskDialogParameters parameters);
    }
}
