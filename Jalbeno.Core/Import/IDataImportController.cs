namespace Jalbeno.Core.Import
{
    /// <summary>
    /// Loads the saved settings of a data import by name and runs the import with them.
    /// </summary>
    public interface IDataImportController
    {
        /// <summary>
        /// The settings saved under the name; null when there are none.
        /// </summary>
        IDataImportSettings LoadSettings(string name);

        /// <summary>
        /// Runs the import and returns its log.
        /// </summary>
        string RunImport(IDataImportSettings settings);
    }
}
