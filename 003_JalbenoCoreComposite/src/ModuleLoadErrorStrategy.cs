namespace Jalbeno.Core.Composite
{
    using Common.Logging;

    using Jalbeno.Core.Modularity;
    using Jalbeno.Framework.Composite.Events;
    using Jalbeno.Framework.Composite.Modularity;

    /// <summary>
    /// Keeps the concrete ModuleManager because its add and remove methods for failed modules are
    /// internal to it.
    /// </summary>
    public class ModuleLoadErrorStrategy : IModuleLoadErrorStrategy
        {
            private readonly ILog m_log;
            private readonly IEventAggregator m_eventAggregator;
            private readonly ModuleManager m_moduleManager;

            public ModuleLoadErrorStrategy(IModuleManager moduleManager, ILog log, IEventAggregator eventAggregator)
            {
                m_log = log;
                m_eventAggregator = eventAggregator;
                // The cast throws InvalidCastException if another IModuleManager implementation is
                // supplied.
                m_moduleManager = (ModuleManager)moduleManager;
            }
        }
}
