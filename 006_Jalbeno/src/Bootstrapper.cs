/*
 * Builds the application's composition root on top of the base bootstrapper. It creates a child of
 * the container it is given and fills it with default service mappings. It also reuses the
 * parent's logger, scans the program folder for module assemblies and creates the shell. Every
 * mapping goes through a register-if-missing helper, so whatever the base class or earlier code
 * already registered is kept, not overwritten. Most services are singletons per container, and a
 * few are created fresh on each resolve.
 */
using System.IO;
using System.Reflection;

using Common.Logging;

using Unity;
using Unity.Lifetime;

using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Composite;
using Jalbeno.Core.Features;
using Jalbeno.Core.Forms;

using Jalbeno.Core.Forms.Taskbar;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.License;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Regions;
using Jalbeno.Core.Services;
using Jalbeno.Core.FieldConverter.Tools;
using Jalbeno.Core.InversionOfControl;

using Jalbeno.Core.Settings;

using Jalbeno.Core.Jobs;
using Jalbeno.Core.TaskScheduler;

using Jalbeno.DataClasses.Global;

using Jalbeno.Framework;
using Jalbeno.Framework.Composite.Regions;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Interfaces;

using Jalbeno.Framework.Composite;

using Jalbeno.Core.Plan;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Security;

using Jalbeno.Core.SystemChecks;

using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno
{
    public class Bootstrapper
        : UnityBootstrapper
    {
        /// <summary>
        /// Container supplied by the host; the bootstrapper's own container is created as its
        /// child, and the logger is taken from it.
        /// </summary>
        private readonly IUnityContainer m_parentContainer;

        public Bootstrapper( IUnityContainer parentContainer )
        {
            m_parentContainer = parentContainer;
        }

        #region Overrides
        
        /// <summary>
        /// Resolves the concrete MainShell, whose constructor needs the ILicenseManager mapped in
        /// ConfigureContainer. The instance is then registered as IShell, so anything resolving
        /// IShell later gets this same object and not a new shell.
        /// </summary>
        protected override object CreateShell()
        {
            var shell = Container.Resolve<MainShell>();
            Container.RegisterInstance<IShell>(shell);
            
            return shell;
        }

        /// <summary>
        /// Works in a child container, so the mappings added below stay out of the parent. The
        /// service locator is initialized on the child before it is returned.
        /// </summary>
        protected override IUnityContainer CreateContainer()
        {
            var childUnityContainer = this.m_parentContainer.CreateChildContainer();
            childUnityContainer.InitializeServiceLocator();

            return childUnityContainer;
        }

        /// <summary>
        /// The base registrations run first, and each helper call below skips an interface that is
        /// already registered. So a mapping made by the base class wins over the default given
        /// here, and the first registration of a type is the one that counts.
        /// </summary>
        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();

            // Passing true maps the interface with a container-controlled lifetime, so one
            // instance is shared for each resolve from this container.
            RegisterTypeIfMissing<IModuleManager, ModuleManager>( true );

            RegisterTypeIfMissing<ISecurityService, SecurityService>(true);
            RegisterTypeIfMissing<IResourceService, ResourceService>(true);

            RegisterTypeIfMissing<IRegionManager, RegionManager>( true );
            RegisterTypeIfMissing<IViewService, ViewService>(true);

            RegisterTypeIfMissing<ILicenseManager, LicenseManager>(true);
            
            RegisterTypeIfMissing<IFeatureService, FeatureService>(true);
            RegisterTypeIfMissing<IUserFeatureService, UserFeatureService>(true);
            // Added after the feature services are mapped, next to the registrations it sits with.
            Container.AddNewExtension<FeatureRegistrationExtension>();

            RegisterTypeIfMissing<IMessageService, WinFormsMessageService>(true);
            RegisterTypeIfMissing<IFileService, FileService>(true);
            RegisterTypeIfMissing<ITaxService, TaxService>(true);
            RegisterTypeIfMissing<IMailingService, MailingService>(true);
            RegisterTypeIfMissing<IMailerService, ClientMailerService>(true);
            RegisterTypeIfMissing<Core.Documents.IDocumentOutputService, Core.Documents.DocumentOutputService>(true);

            // Service Registration
            RegisterTypeIfMissing<IAppointmentService, AppointmentService>(true);
            RegisterTypeIfMissing<IAbsenteeismService, AbsenteeismService>(true);
            RegisterTypeIfMissing<IActionService, ActionService>(true);
            RegisterTypeIfMissing<ICommandService, CommandService>(true);
            RegisterTypeIfMissing <ITaskSchedulerService, Core.TaskScheduler.TaskSchedulerService>(true);
            RegisterTypeIfMissing<IToolbarFactory, ToolbarFactory>(true);
            RegisterTypeIfMissing<ITaskbarService, TaskbarService>(true);

            // Form Management
            RegisterTypeIfMissing<IRegistrar, Registrar>( false );

            // Serialization
            RegisterTypeIfMissing<ISerializerService, XmlSerializerService>(true);
            // Registers an existing object rather than a type, so every resolve returns that same
            // object.
            RegisterInstanceIfMissing<IConverterFieldSettingsSerializerService>(ConverterTools.ConverterFieldSettingsSerializerService);
            RegisterTypeIfMissing<IConverterConditionSerializerService, ConverterConditionSerializerService>(true);
            RegisterTypeIfMissing<IPointInTimeSerializerService, PointInTimeSerializerService>(true);
            RegisterTypeIfMissing<IConverterContext, ConverterContext>(true);
            RegisterTypeIfMissing<Framework.Document.IDocumentBuilder, Framework.Document.DocumentBuilder>(true);
            RegisterTypeIfMissing<Core.Forms.Plan.IPlanSettingsService, Core.Forms.Plan.PlanSettingsService>(true);
            
            //AccessControl
            RegisterTypeIfMissing<IPlanPermissionsSettingsService, PlanPermissionsSettingsService>(true);
            RegisterTypeIfMissing<IActivityBasedPlanService, ActivityBasedPlanService>(true);

            RegisterTypeIfMissing<ISettingsService, SettingsService>(true);
            RegisterTypeIfMissing<ITrustedCertificateStorageService, TrustedCertificateStorageService>(true);
            RegisterTypeIfMissing<Core.Certificates.IInvalidCertificateCallback, Core.Certificates.InvalidCertificateCallback>(true);
            RegisterTypeIfMissing<Core.Documents.IDocumentOutputService, Core.Documents.DocumentOutputService>(true);
            RegisterTypeIfMissing<Core.Services.Common.IServiceProxyWrapperFactory, Core.Services.Common.ServiceProxyWrapperFactory>(true);

            RegisterTypeIfMissing<IColorService, ColorService>(true);
            RegisterTypeIfMissing<Core.Forms.Interfaces.ITaskDialogService, Core.Forms.TaskDialog.TaskDialogService>(true);
            RegisterTypeIfMissing<Core.History.IHistoryService, Core.History.HistoryService>(true);

            RegisterTypeIfMissing<IJobRunnerService, JobRunnerService>(true);
            
            // The module load error strategy and the initializer are transient, so each resolve
            // gets a new instance.
            RegisterTypeIfMissing<IModuleLoadErrorStrategy, ModuleLoadErrorStrategy>(false);
            RegisterTypeIfMissing<IModuleInitializer, CustomModuleInitializer>(false);
            
            RegisterTypeIfMissing<IMainWindow, MainForm>(true);

            // Both caches are existing objects from ts_evt. MainShell clears and preloads these
            // same objects through ts_evt, so the container and that class share state.
            RegisterInstanceIfMissing<IBasicCache>(ts_evt.BasicCache);
            RegisterInstanceIfMissing<IDataCache>(ts_evt.DataCache);

            RegisterTypeIfMissing<ISystemCheckService, SystemCheckService>(true);

            RegisterTypeIfMissing<Core.BarCode.IBarCodeGeneratorService, Core.BarCode.BarCodeGeneratorService>(true);
            RegisterTypeIfMissing<Core.Documents.IDocumentOutputService, Core.Documents.DocumentOutputService>(true);
        }

        protected override ILog CreateLogger()
        {
            // Takes the logger from the parent container, so the bootstrapper logs through the
            // host's ILog registration.
            return m_parentContainer.Resolve<ILog>();
        }

        protected override IModuleCatalog CreateModuleCatalog()
        {
            // The catalog scans ModulePath for file names matching FilePattern. ModulePath is the
            // folder of the entry assembly.
            CustomModuleCatalog moduleCatalog = new CustomModuleCatalog( ContainerExtension );
            moduleCatalog.ModulePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            // Needs the prefix "ts_", then one or more dot-terminated segments of at least one
            // non-dot character, then "dll". For example "ts_Plan.dll" and "ts_Plan.Forms.dll"
            // match, while "ts_.dll" and "Plan.dll" do not.
            moduleCatalog.FilePattern = @"^ts_([^\.]+\.)+dll$";

            return moduleCatalog;
        }

        #endregion

        /// <summary>
        /// Registers the instance under TFrom, which the compiler infers from the argument, and
        /// does so only if TFrom has no mapping yet.
        /// </summary>
        private void RegisterInstanceIfMissing<TFrom>(TFrom instance)
        {
            if( !Container.IsRegistered( typeof( TFrom ) ) )
            {
                Container.RegisterInstance( instance );
            }
        }

        /// <summary>
        /// Maps TFrom to TTo only if TFrom is not yet registered. A singleton uses
        /// ContainerControlledLifetimeManager, which gives one instance per container. Otherwise
        /// the default transient mapping builds a new TTo on every resolve.
        /// </summary>
        private void RegisterTypeIfMissing<TFrom,TTo>( bool registerAsSingleton )
            where TTo: TFrom
        {
            if ( !Container.IsRegistered( typeof ( TFrom ) ) )
            {
                if ( registerAsSingleton )
                {
                    Container.RegisterType(typeof(TFrom), typeof(TTo), new ContainerControlledLifetimeManager());
                }
                else
                {
                    Container.RegisterType<TFrom, TTo>();
                }
            }
        }
    }
}
