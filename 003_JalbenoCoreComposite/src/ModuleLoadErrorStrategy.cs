/*
 * Handles a module load failure by logging it, recording it in the shared module manager's failed
 * list, and publishing an info bar event that carries the exception message. The failure is
 * recorded through the manager's internal AddFailedModule, so the concrete ModuleManager is
 * required.
 */
namespace Jalbeno.Core.Composite
{
    using Common.Logging;

    using Jalbeno.Core.Events;
    using Jalbeno.Core.Modularity;
    using Jalbeno.Core.Notifications;
    using Jalbeno.Framework.Composite.Events;
    using Jalbeno.Framework.Composite.Modularity;

    public class ModuleLoadErrorStrategy : IModuleLoadErrorStrategy
        {
            private readonly ILog m_log;
            private readonly IEventAggregator m_eventAggregator;
            private readonly ModuleManager m_moduleManager;

            public ModuleLoadErrorStrategy(IModuleManager moduleManager, ILog log, IEventAggregator eventAggregator)
            {
                m_log = log;
                m_eventAggregator = eventAggregator;
                // The cast throws InvalidCastException at construction when the injected
                // IModuleManager is not a ModuleManager.
                m_moduleManager = (ModuleManager)moduleManager;
            }

            /// <summary>
            /// Records the failure, logs it and tells the user in the info bar; the other modules go on loading.
            /// </summary>
            public void HandleModuleLoadError(IModuleInfo moduleInfo, string assemblyName, System.Exception exception)
            {
                // When moduleInfo is null, the assembly name stands in as the module name for the
                // log, the failed list and the message.
                string moduleName = moduleInfo?.ModuleName ?? assemblyName;
                m_log.Error($"Loading module {moduleName} from {assemblyName} failed.", exception);
                m_moduleManager.AddFailedModule(moduleName, exception);
                m_eventAggregator.GetEvent<DisplayInfoBarEvent>().Publish(new InfoBarData($"The module {moduleName} could not be loaded: {exception.Message}"));
            }
        }
}
