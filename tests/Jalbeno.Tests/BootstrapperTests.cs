/*
 * Tests for the startup path behind the licence check: the Bootstrapper and its services, the
 * module catalog, feature-gated services, console jobs and the task scheduler. Every fact first
 * calls BehindLicence.Start, which logs into the test database, empties the caches and runs the
 * Bootstrapper on a new Unity container. Each fact then works through the static Dependency
 * resolver. Dependency, the ts_evt caches, LogManager.Adapter and EchoJob.Received are shared
 * static state, so each fact rebuilds or resets what it reads before asserting.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Logging;
using Common.Logging.Simple;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Composite;
using Jalbeno.Core.Features;
using Jalbeno.Core.Forms.Taskbar;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Jobs;
using Jalbeno.Core.License;
using Jalbeno.Core.Mailing;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Plan;
using Jalbeno.Core.Security;
using Jalbeno.Core.Services;
using Jalbeno.Core.Settings;
using Jalbeno.Core.SystemChecks;
using Jalbeno.Core.TaskScheduler;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.CommandLineParser.Arguments;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Framework.Composite.Regions;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Interfaces;
using Unity;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// Behind the licence check: Bootstrapper, module catalog, features, console jobs, task scheduler.
    /// </summary>
    public class BootstrapperTests
    {
        /// <summary>
        /// Every listed service must resolve to non-null through Dependency after Bootstrapper.Run.
        /// The asserts after the loop show what Run sets up: Dependency resolves from a child of
        /// the container passed in, IShell is a single instance registered only in that child, and
        /// IBasicCache is the same object as ts_evt.BasicCache.
        /// </summary>
        [Fact]
        public void Run_RegistersEveryServiceResolvableInAChildContainer()
        {
            var parent = BehindLicence.Start();
            Type[] services =
            {
                typeof(IModuleManager), typeof(ISecurityService), typeof(IResourceService), typeof(IRegionManager), typeof(IViewService),
                typeof(ILicenseManager), typeof(IFeatureService), typeof(IUserFeatureService), typeof(IMessageService), typeof(IFileService),
                typeof(ITaxService), typeof(IMailingService), typeof(IMailerService), typeof(IAppointmentService), typeof(IAbsenteeismService),
                typeof(IActionService), typeof(ICommandService), typeof(IToolbarFactory), typeof(ITaskbarService), typeof(IRegistrar),
                typeof(ISerializerService), typeof(IConverterFieldSettingsSerializerService), typeof(IConverterConditionSerializerService),
                typeof(IPointInTimeSerializerService), typeof(IPlanPermissionsSettingsService), typeof(IActivityBasedPlanService),
                typeof(ISettingsService), typeof(IColorService), typeof(IJobRunnerService), typeof(IModuleLoadErrorStrategy),
                typeof(IModuleInitializer), typeof(IBasicCache), typeof(IDataCache), typeof(ISystemCheckService), typeof(IShell), typeof(IModuleCatalog)
            };
            foreach (var service in services)
            {
                Assert.NotNull(Dependency.Resolve(service));
            }
            // Resolving IUnityContainer through Dependency gives the child container the resolver
            // works on, not the parent built by BehindLicence.
            var child = Dependency.Resolve<IUnityContainer>();
            Assert.NotSame(parent, child);
            Assert.Same(child.Parent, parent);
            Assert.Same(Dependency.Resolve<IShell>(), Dependency.Resolve<IShell>());
            Assert.Same(ts_evt.BasicCache, Dependency.Resolve<IBasicCache>());
            // The parent container does not see registrations made in its child, so it reports
            // IShell as unregistered.
            Assert.False(parent.IsRegistered<IShell>());

            // Both resolves below give one object, so the true argument registers IProbe as a
            // single shared instance.
            Dependency.Registrar.Register<IProbe, Probe>(true);
            Assert.Same(Dependency.Resolve<IProbe>(), Dependency.Resolve<IProbe>());
            Assert.True(Dependency.TryResolve<IProbe>(out _));
            // For a type that was never registered, TryResolve returns false instead of throwing.
            Assert.False(Dependency.TryResolve<IUnregistered>(out _));
        }

        public interface IProbe { }
        public class Probe : IProbe { }
        public interface IUnregistered { }

        [Fact]
        public void ModuleCatalog_LoadsLicensedModulesInDependencyOrderAndRecordsFailures()
        {
            BehindLicence.Start();
            var folder = TestDatabase.NewFolder();
            // The upper-case TS_ and DLL still match: the modules in this copy load, so the
            // catalog matches FilePattern without regard to case.
            File.Copy(typeof(GoodModule).Assembly.Location, Path.Combine(folder, "TS_Test.Modules.DLL"));
            // This file matches the pattern but holds text, not an assembly, so it is expected
            // among FailedModules under its file name.
            File.WriteAllText(Path.Combine(folder, "ts_broken.dll"), "no assembly");
            // The leading x keeps this second copy out of the ^ts_ pattern, so its modules are not
            // loaded twice.
            File.Copy(typeof(GoodModule).Assembly.Location, Path.Combine(folder, "xts_Other.dll"));
            // The pattern is ts_ followed by one or more name parts that each end in a dot, then
            // dll. Examples: ts_broken.dll is "broken." plus dll, and TS_Test.Modules.DLL is
            // "Test." and "Modules." plus DLL.
            var catalog = new CustomModuleCatalog(Dependency.Resolve<IContainerExtension>()) { ModulePath = folder, FilePattern = @"^ts_([^\.]+\.)+dll$" };
            catalog.Initialize();
            // The catalog is registered so that InitializeModules works from this folder and not
            // from the catalog the Bootstrapper made.
            Dependency.Registrar.Register<IModuleCatalog>(catalog);
            // Earlier runs may have written to the module log, so it is cleared and only the calls
            // of this InitializeModules remain.
            ModuleLog.Calls.Clear();

            // Only Contact is licensed, so Test.Unlicensed is expected to stay NotStarted while
            // the other test modules load or fail.
            ts_evt.InitializeModules(new[] { JalbenoProduct.Contact });

            // Each module runs RegisterTypes and then OnInitialized before the next one starts,
            // and Good comes before Dependent, the module that depends on it.
            Assert.Equal(new[] { "Good.RegisterTypes", "Good.OnInitialized", "Dependent.RegisterTypes", "Dependent.OnInitialized" }, ModuleLog.Calls);
            var manager = Dependency.Resolve<IModuleManager>();
            Assert.Equal(new[] { "Test.Orphan", "Test.Throws", "ts_broken.dll" }, manager.FailedModules.Keys.OrderBy(k => k));
            Assert.Equal(ModuleState.NotStarted, manager.KnownModules.Single(m => m.ModuleName == "Test.Unlicensed").State);
            // The count of five includes Test.Unlicensed, which is known to the manager though
            // never started.
            Assert.Equal(5, manager.KnownModules.Count(m => m.ModuleName.StartsWith("Test.")));
        }

        [Fact]
        public void CoreTaskSchedulerModule_IsFoundBesideTheProgramAndLoads()
        {
            BehindLicence.Start();
            // With an empty product list the CoreTaskSchedulerModule is still expected to reach
            // Initialized, so it needs no licence.
            ts_evt.InitializeModules(new JalbenoProduct[0]);
            var module = Dependency.Resolve<IModuleManager>().KnownModules.Single(m => m.ModuleName == nameof(CoreTaskSchedulerModule));
            Assert.Equal(ModuleState.Initialized, module.State);
        }

        /// <summary>
        /// FeatureInfo ties this interface to the id "test.feature", the same id TestFeature.Id
        /// returns. The resolver gives null for the interface until that feature is registered.
        /// </summary>
        [FeatureInfo("test.feature")]
        public interface IFeatureTagged { }
        public class FeatureTagged : IFeatureTagged { }

        public class TestFeature : IFeature
        {
            public string Id => "test.feature";
            public string Name => "Test";
            public string Category => "Test";
            public string Description => "Test";
            /// <summary>
            /// Because the feature is available by default, registering it is enough to turn it on,
            /// as the last assert of the feature test expects.
            /// </summary>
            public bool IsAvailableByDefault => true;
        }

        [Fact]
        public void FeatureTaggedService_ResolvesToNullWhileTheFeatureIsOff()
        {
            BehindLicence.Start();
            Dependency.Registrar.Register<IFeatureTagged, FeatureTagged>();
            // The type is registered but its feature is unknown, so resolving gives null rather
            // than throwing.
            Assert.Null(Dependency.Resolve<IFeatureTagged>());
            Dependency.Resolve<IRegistrar>().RegisterFeature<TestFeature>();
            Assert.NotNull(Dependency.Resolve<IFeatureTagged>());
        }

        /// <summary>
        /// The runner builds the job from its registration, so the test has no instance to inspect.
        /// EchoJob therefore keeps its parsed value in the static Received field for the test to
        /// read.
        /// </summary>
        public class EchoJob : IJob
        {
            public static string Received;
            public string Name => "echo";
            public string Description => "echo";

            public System.Collections.Generic.IEnumerable<Argument> GetArguments()
            {
                var argument = new ValueArgument<string>(' ', "echo") { Optional = false };
                // The alias is what the test passes on the command line (--ec), so the runner must
                // match aliases as well as the long name.
                argument.AddAlias("ec");
                return new[] { argument };
            }

            public void Execute(System.Collections.Generic.IEnumerable<Argument> parsedArguments)
            {
                // The runner passes back exactly one argument here, the parsed form of the one
                // this job declared.
                Received = ((ValueArgument<string>)parsedArguments.Single()).Value;
            }
        }

        [Fact]
        public void JobRunner_RunsTheNamedJobWithItsArgumentsAndLogsUnknownOnes()
        {
            // The capturing adapter replaces the global Common.Logging adapter so the test can
            // search the messages written. The finally block puts the previous adapter back for
            // later tests.
            var adapter = new CapturingLoggerFactoryAdapter();
            var previous = LogManager.Adapter;
            LogManager.Adapter = adapter;
            try
            {
                BehindLicence.Start();
                Dependency.Registrar.Register<IJob, EchoJob>(key: "echo");
                EchoJob.Received = null;
                // --ec hello reaches EchoJob through its alias, and --nosuchjob, which names no
                // job, is logged. No message contains ": u", so -u and its value are not reported
                // as unknown.
                Dependency.Resolve<IJobRunnerService>().RunJobs(new[] { "-u", "jalbeno", "--ec", "hello", "--nosuchjob" });
                Assert.Equal("hello", EchoJob.Received);
                Assert.Contains(adapter.LoggerEvents, e => e.RenderedMessage.Contains("nosuchjob"));
                Assert.DoesNotContain(adapter.LoggerEvents, e => e.RenderedMessage.Contains(": u"));
            }
            finally
            {
                LogManager.Adapter = previous;
            }
        }

        /// <summary>
        /// Runs is increased with Interlocked because Execute is called by the scheduler, not by
        /// the test thread. Ran lets the test wait for the first run, and Configure keeps the
        /// configuration given when the task was scheduled.
        /// </summary>
        public class CountingTask : ITask, IConfigurable<object>
        {
            public int Runs;
            public object Settings;
            public readonly ManualResetEventSlim Ran = new ManualResetEventSlim();

            public void Configure(object configuration) => Settings = configuration;

            public Task Execute(ITaskExecutionContext context)
            {
                Interlocked.Increment(ref Runs);
                Ran.Set();
                return Task.CompletedTask;
            }
        }

        [Fact]
        public void TaskScheduler_RunsAScheduledTaskWithItsSettingsAndStopsOnDelete()
        {
            BehindLicence.Start();
            var scheduler = Dependency.Resolve<ITaskSchedulerService>();
            var task = new CountingTask();
            // The start time is now, so the first run is due at once; the test waits up to 20
            // seconds for it.
            scheduler.ScheduleTask("count", "tests", task, "settings", DateTime.Now, 1);
            try
            {
                Assert.True(task.Ran.Wait(TimeSpan.FromSeconds(20)));
                Assert.Equal("settings", task.Settings);
                scheduler.DeleteTasks("tests");
                scheduler.ScheduleTask("count", "tests", task, "again", DateTime.Now.AddHours(1), 0);
                scheduler.DeleteTask("count", "tests");
                // Runs stays at 1. No further run of the first schedule is counted after
                // DeleteTasks removes the "tests" group, and the second schedule, due in an hour,
                // is removed by DeleteTask before it can run.
                Assert.Equal(1, task.Runs);
            }
            finally
            {
                // Shutdown sits in finally so the scheduler is stopped even when an assert fails.
                scheduler.Shutdown(false);
            }
        }
    }
}
