namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The reports templates are chosen for.
    /// </summary>
    public enum tsReportType
    {
        None = 0,
        WorkVersionNotes = 100
    }
}
