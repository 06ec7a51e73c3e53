using Jalbeno.DataClasses.Export;

namespace Jalbeno.Kontakt.Export
{
    /// <summary>
    /// Runs person data export profiles.
    /// </summary>
    public interface IPersonDataExportManager
    {
        /// <summary>
        /// Runs the profile through the provider registered under its provider name and sends the file written through
        /// the file transfer provider its transfer settings name, if it has any; returns the file.
        /// </summary>
        string RunExport(ts_DataExportProfile exportProfile);
    }
}
