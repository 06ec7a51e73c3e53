using System.Collections.Generic;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Export
{
    public interface IConfigurableExportManager<TProvider> where TProvider : IConfigurableExportProvider
    {
        IEnumerable<TProvider> Providers { get; }

        /// <summary>
        /// The provider for the profile's plan type; null when none is registered.
        /// </summary>
        TProvider GetProvider(ts_DataPlanLayout exportProfile);
    }
}
