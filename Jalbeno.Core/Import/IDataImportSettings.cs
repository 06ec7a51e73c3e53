namespace Jalbeno.Core.Import
{
    /// <summary>
    /// The settings of one data import: where the data comes from.
    /// </summary>
    public interface IDataImportSettings
    {
        string FilePath { get; }
    }
}
