namespace Jalbeno.Framework.Forms.TaskDialog
{
    /// <summary>
    /// The system icons a task dialog shows.
    /// </summary>
    public enum eSysIcons
    {
        None,
        Information,
        Question,
        Warning,
        Error
    }
}
