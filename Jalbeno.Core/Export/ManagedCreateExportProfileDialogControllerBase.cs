/*
 * The base for new-export-profile dialog controllers that take their provider list from an export
 * manager; derived classes supply the texts and the owner groups.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Plugins;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Offers the export manager's providers that are not obsolete.
    /// </summary>
    public abstract class ManagedCreateExportProfileDialogControllerBase<TManager, TProvider> : ICreateExportProfileDialogController
        where TManager : IConfigurableExportManager<TProvider>
        where TProvider : IConfigurableExportProvider
    {
        private readonly TManager m_exportManager;

        protected ManagedCreateExportProfileDialogControllerBase([NotNull] TManager exportManager)
        {
            m_exportManager = exportManager;
        }

        public abstract string DialogCaption { get; }

        public abstract string CaptionText { get; }

        public abstract string DescriptionText { get; }

        public abstract bool IsOwnerGroupRequired { get; }

        public abstract IList<ts_DataOwnerGroup> GetAvailableOwnerGroups();

        public IEnumerable<IPlugin> GetAvailableProviders()
        {
            // Filtered lazily, so the obsolete flags are read each time the result is enumerated;
            // the cast only widens each provider to IPlugin for the dialog.
            return m_exportManager.Providers.Where(p => !p.IsObsolete).Cast<IPlugin>();
        }
    }
}
