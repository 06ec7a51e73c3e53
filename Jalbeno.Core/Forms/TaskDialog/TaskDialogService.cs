/*
 * Shows a task dialog modally from the given parameters and returns the index of the command
 * button that closed it.
 */
using Jalbeno.Core.Forms.Interfaces;
using Jalbeno.Framework.Forms.TaskDialog;

namespace Jalbeno.Core.Forms.TaskDialog
{
    /// <summary>
    /// Shows task dialogs as frmTaskDialog.
    /// </summary>
    public class TaskDialogService : ITaskDialogService
    {
        public TaskDialogResult ShowTaskDialog(TaskDialogParameters parameters)
        {
            using (var dialog = new frmTaskDialog
            {
                MainInstruction = parameters.MainInstructions,
                CommandButtons = parameters.CommandButtons,
                Buttons = parameters.Buttons
            })
            {
                // BuildForm runs after the initializer has set the instruction, buttons and
                // command buttons, and before the dialog is shown.
                dialog.BuildForm();
                dialog.ShowDialog();
                return new TaskDialogResult { CommandButtonResult = dialog.CommandButtonClickedIndex };
            }
        }
    }
}
