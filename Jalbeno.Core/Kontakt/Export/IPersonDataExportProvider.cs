using Jalbeno.DataClasses.Export;

namespace Jalbeno.Kontakt.Export
{
    /// <summary>
    /// Writes the persons of a person data export profile to the file its provider settings name.
    /// </summary>
    public interface IPersonDataExportProvider
    {
        /// <summary>
        /// Writes the file and returns it.
        /// </summary>
        string RunExport(ts_DataExportProfile exportProfile);
    }
}
