using System;
using System.Collections.Generic;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Core.Modularity
{
    /// <summary>
    /// What is known of the modules: all found, those that failed and those not started, with the reason.
    /// </summary>
    public interface IModuleManager
    {
        IEnumerable<IModuleInfo> KnownModules { get; }

        IDictionary<string, Exception> FailedModules { get; }

        void ResetFailedModules();

        IDictionary<string, string> NonStartupModules { get; }

        void ResetNonStartupModules();
    }
}
