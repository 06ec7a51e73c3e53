/*
 * The module model. A module registers its types and then runs its start-up through IModule.
 * ModuleInfo describes a module: its name, its type, its assembly, the modules it depends on, its
 * class attributes and its load state. A catalog lists the infos, and an initializer starts one
 * module. On a module class, ModuleAttribute names the module, and ModuleDependencyAttribute,
 * which may appear several times, names each module it needs.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Framework.Composite.Ioc;

namespace Jalbeno.Framework.Composite.Modularity
{
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    public enum ModuleState
    {
        /// <summary>
        /// The enum's zero value, so a new ModuleInfo starts in this state.
        /// </summary>
        NotStarted,
        Initialized,
        Failed
    }

    public interface IModuleInfo
    {
        string ModuleName { get; }

        Type ModuleType { get; }

        string AssemblyFile { get; }

        IList<string> DependsOn { get; }

        /// <summary>
        /// The attributes the module class carries, for a host to read its own ones.
        /// </summary>
        IList<Attribute> Attributes { get; }

        ModuleState State { get; set; }
    }

    public class ModuleInfo : IModuleInfo
    {
        public ModuleInfo(string moduleName, Type moduleType)
        {
            ModuleName = moduleName;
            ModuleType = moduleType;
        }

        public string ModuleName { get; }
        public Type ModuleType { get; }
        public string AssemblyFile { get; set; }
        /// <summary>
        /// Created empty. The list can be filled through the property but not replaced.
        /// </summary>
        public IList<string> DependsOn { get; } = new List<string>();
        public IList<Attribute> Attributes { get; } = new List<Attribute>();
        public ModuleState State { get; set; }

        /// <summary>
        /// Shows the module name, for example in logs and debugger views.
        /// </summary>
        public override string ToString() => ModuleName;
    }

    public interface IModuleCatalog
    {
        /// <summary>
        /// The modules found, each after the modules it depends on.
        /// </summary>
        IEnumerable<IModuleInfo> Modules { get; }

        void Initialize();
    }

    public interface IModuleInitializer
    {
        void Initialize(IModuleInfo moduleInfo);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ModuleAttribute : Attribute
    {
        public string ModuleName { get; set; }
        public bool OnDemand { get; set; }
    }

    /// <summary>
    /// AllowMultiple lets one class declare one dependency per attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ModuleDependencyAttribute : Attribute
    {
        public ModuleDependencyAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        public string ModuleName { get; }
    }

    public class ModuleNotFoundException : Exception
    {
        public ModuleNotFoundException(string message) : base(message)
        {
        }
    }
}
