using Jalbeno.Framework.Forms.TaskDialog;

namespace Jalbeno.Core.Forms.TaskDialog
{
    /// <summary>
    /// What a task dialog shows: its main instruction, one command button per "|"-separated entry of CommandButtons
    /// and the common buttons.
    /// </summary>
    public class TaskDialogParameters
    {
        public string MainInstructions { get; set; }

        public string CommandButtons { get; set; }

        public eSysIcons MainIcon { get; set; }

        public eTaskDialogButtons Buttons { get; set; }
    }
}
