using System.Collections.Generic;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Edits an export profile: its pages, names, and saving or dropping the changes.
    /// </summary>
    public interface IEditExportProfileController
    {
        IEnumerable<IExportProfileSettingsPage> GetAvailablePages(object profile);

        string GetExportName(object profile);

        string GetProviderName(object profile);

        void RejectChanges(object exportProfile);

        void SaveChanges(object exportProfile);
    }
}
