/*
 * Keeps a fixed list of export providers and picks the one that matches an export profile's plan
 * type.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// Chooses among the registered providers the one whose plan type is the profile's.
    /// </summary>
    public abstract class ConfigurableExportManagerBase<TProvider> : IConfigurableExportManager<TProvider>
        where TProvider : class, IConfigurableExportProvider
    {
        private readonly List<TProvider> m_providers;

        protected ConfigurableExportManagerBase([NotNull] IEnumerable<TProvider> providers)
        {
            // Copied once, so a lazy sequence is enumerated only here.
            m_providers = providers.ToList();
        }

        public IEnumerable<TProvider> Providers => m_providers;

        [CanBeNull]
        public TProvider GetProvider(ts_DataPlanLayout exportProfile)
        {
            // A null profile gives null; when several providers share a plan type, the first in
            // registration order wins.
            return exportProfile == null ? null : m_providers.FirstOrDefault(p => p.PlanType == exportProfile.PlanArt);
        }
    }
}
