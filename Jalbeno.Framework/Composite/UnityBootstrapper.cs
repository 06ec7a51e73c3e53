/*
 * Base start-up sequence for a Unity-based application. Run creates the logger, the container and
 * its adapter, and the module catalog. It then registers these objects in the container,
 * initialises the catalog and creates the shell. Subclasses supply the logger, catalog and shell,
 * and may replace the container or add registrations. Each step relies on the objects made by the
 * steps before it.
 */
using Common.Logging;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Unity;
using Unity.Lifetime;

namespace Jalbeno.Framework.Composite
{
    /// <summary>
    /// Builds the container, the module catalog and the shell, in that order.
    /// </summary>
    public abstract class UnityBootstrapper
    {
        protected ILog Logger { get; private set; }

        protected IUnityContainer Container { get; private set; }

        protected IContainerExtension ContainerExtension { get; private set; }

        protected IModuleCatalog ModuleCatalog { get; private set; }

        protected object Shell { get; private set; }

        public void Run()
        {
            Logger = CreateLogger();
            Container = CreateContainer();
            ContainerExtension = new UnityContainerAdapter(Container);
            ModuleCatalog = CreateModuleCatalog();
            // Must follow the creation steps above, because ConfigureContainer registers Logger,
            // Container, ContainerExtension and ModuleCatalog.
            ConfigureContainer();
            // The catalog is initialised only once the container already holds those
            // registrations.
            ModuleCatalog.Initialize();
            Shell = CreateShell();
            Logger.Debug("Bootstrapper sequence completed.");
        }

        protected abstract ILog CreateLogger();

        protected virtual IUnityContainer CreateContainer()
        {
            return new UnityContainer();
        }

        protected abstract IModuleCatalog CreateModuleCatalog();

        protected abstract object CreateShell();

        protected virtual void ConfigureContainer()
        {
            // Registered under the property type ILog, and the container under IUnityContainer.
            Container.RegisterInstance(Logger);
            Container.RegisterInstance(Container);
            // The same adapter is registered under all three interfaces, so each one resolves to
            // one object.
            Container.RegisterInstance<IContainerExtension>(ContainerExtension);
            Container.RegisterInstance<IContainerProvider>(ContainerExtension);
            Container.RegisterInstance<IContainerRegistry>(ContainerExtension);
            Container.RegisterInstance(ModuleCatalog);
            // Keeps an IEventAggregator that an override registered earlier; otherwise one shared
            // EventAggregator is registered.
            if (!Container.IsRegistered<IEventAggregator>())
            {
                Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            }
        }
    }
}
