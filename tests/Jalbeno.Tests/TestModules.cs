/*
 * Five module classes cover separate cases for the module catalog: one that registers, one that
 * depends on it and needs the Contact product, one whose registration throws, one that depends on
 * a module name no module here declares, and one that needs the Orchestra product. The modules
 * that log record each step in ModuleLog.Calls, so a test can read from that list which modules
 * ran and in what order.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Tests
{
    /// <summary>
    /// Modules the catalog test finds in a copy of this assembly named like a module file.
    /// </summary>
    public static class ModuleLog
    {
        /// <summary>
        /// Static and never cleared here, so entries from earlier runs in the same process remain
        /// unless a test clears the list.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();
    }

    [Module(ModuleName = "Test.Good")]
    public class GoodModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry) => ModuleLog.Calls.Add("Good.RegisterTypes");
        public void OnInitialized(IContainerProvider containerProvider) => ModuleLog.Calls.Add("Good.OnInitialized");
    }

    [Module(ModuleName = "Test.Dependent")]
    [ModuleDependency("Test.Good")]
    [JalbenoProduct(JalbenoProduct.Contact)]
    public class DependentModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry) => ModuleLog.Calls.Add("Dependent.RegisterTypes");
        public void OnInitialized(IContainerProvider containerProvider) => ModuleLog.Calls.Add("Dependent.OnInitialized");
    }

    [Module(ModuleName = "Test.Throws")]
    public class ThrowingModule : IModule
    {
        /// <summary>
        /// RegisterTypes always throws, so this module never logs a call.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry) => throw new InvalidOperationException("broken module");
        public void OnInitialized(IContainerProvider containerProvider) { }
    }

    [Module(ModuleName = "Test.Orphan")]
    [ModuleDependency("Test.Missing")]
    public class OrphanModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry) => ModuleLog.Calls.Add("Orphan.RegisterTypes");
        public void OnInitialized(IContainerProvider containerProvider) { }
    }

    [Module(ModuleName = "Test.Unlicensed")]
    [JalbenoProduct(JalbenoProduct.Orchestra)]
    public class UnlicensedModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry) => ModuleLog.Calls.Add("Unlicensed.RegisterTypes");
        public void OnInitialized(IContainerProvider containerProvider) { }
    }
}
