/*
 * Initializes one module described by a ModuleInfo. It first checks each name in DependsOn against
 * the module manager's known modules, requiring a module of that name that is already Initialized,
 * so dependencies must be initialized earlier. It then resolves the module type from the
 * container, lets the module register its types and initialize, and records Initialized or Failed
 * on the ModuleInfo. Later modules' dependency checks read that state.
 */
namespace Jalbeno.Core.Composite
{
    using System;
    using System.IO;
    using System.Linq;

    using Jalbeno.Core.Modularity;
    using Jalbeno.Framework.Composite.Ioc;
    using Jalbeno.Framework.Composite.Modularity;

    /// <summary>
    /// Creates a module, lets it register its types and then initialise; a module whose dependencies are not loaded,
    /// or that throws, is handed to the load error strategy.
    /// </summary>
    public class CustomModuleInitializer : IModuleInitializer
    {
        private readonly IContainerExtension m_container;
        private readonly IModuleManager m_moduleManager;
        private readonly IModuleLoadErrorStrategy m_moduleLoadErrorStrategy;

        public CustomModuleInitializer(IContainerExtension container, IModuleManager moduleManager, IModuleLoadErrorStrategy moduleLoadErrorStrategy)
        {
            m_container = container;
            m_moduleManager = moduleManager;
            m_moduleLoadErrorStrategy = moduleLoadErrorStrategy;
        }

        public void Initialize(IModuleInfo moduleInfo)
        {
            string assemblyName = Path.GetFileName(moduleInfo.AssemblyFile);
            // Example: a module depending on A and B, where only A is Initialized, gets missing =
            // [B]. A dependency that is known but Failed also counts as missing.
            var missing = moduleInfo.DependsOn
                                    .Where(name => !m_moduleManager.KnownModules.Any(m => m.ModuleName == name && m.State == ModuleState.Initialized))
                                    .ToList();
            if (missing.Count > 0)
            {
                moduleInfo.State = ModuleState.Failed;
                m_moduleLoadErrorStrategy.HandleModuleLoadError(moduleInfo, assemblyName,
                    new ModuleNotFoundException($"The module {moduleInfo.ModuleName} needs the modules {string.Join(", ", missing)}, which are not loaded."));
                return;
            }

            try
            {
                var module = (IModule)m_container.Resolve(moduleInfo.ModuleType);
                module.RegisterTypes(m_container);
                module.OnInitialized(m_container);
                // Set only after both calls succeed. A module that throws in OnInitialized ends up
                // Failed, and the registrations it already made are not undone here.
                moduleInfo.State = ModuleState.Initialized;
            }
            catch (Exception exception)
            {
                moduleInfo.State = ModuleState.Failed;
                m_moduleLoadErrorStrategy.HandleModuleLoadError(moduleInfo, assemblyName, exception);
            }
        }
    }
}
