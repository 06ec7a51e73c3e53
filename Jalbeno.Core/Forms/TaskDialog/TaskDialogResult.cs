namespace Jalbeno.Core.Forms.TaskDialog
{
    /// <summary>
    /// How a task dialog was closed: the index of the command button clicked, -1 for none.
    /// </summary>
    public class TaskDialogResult
    {
        public int CommandButtonResult { get; set; } = -1;
    }
}
