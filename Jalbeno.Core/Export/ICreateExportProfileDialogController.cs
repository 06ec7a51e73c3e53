using System.Collections.Generic;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Plugins;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// What the dialog for a new export profile shows: its texts, the providers and the owner groups to choose from.
    /// </summary>
    public interface ICreateExportProfileDialogController
    {
        string DialogCaption { get; }

        string CaptionText { get; }

        string DescriptionText { get; }

        bool IsOwnerGroupRequired { get; }

        IList<ts_DataOwnerGroup> GetAvailableOwnerGroups();

        IEnumerable<IPlugin> GetAvailableProviders();
    }
}
