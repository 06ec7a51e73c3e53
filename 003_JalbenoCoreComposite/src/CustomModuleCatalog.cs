/*
 * Builds the module list at startup. Initialize scans ModulePath for files matching FilePattern
 * and loads each one as an assembly. Every concrete IModule class becomes a ModuleInfo carrying
 * its name, dependencies and attributes, and Modules stores them with dependencies first. All
 * modules found are also handed to the container's ModuleManager as known modules, whose states
 * CustomModuleInitializer later checks. ModulePath and FilePattern must be set before Initialize.
 * A file that fails to load is reported to the load error strategy and skipped.
 */
namespace Jalbeno.Core.Composite
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;

    using Jalbeno.Core.Modularity;
    using Jalbeno.Framework.Composite.Ioc;
    using Jalbeno.Framework.Composite.Modularity;

    /// <summary>
    /// Finds the modules in the assemblies of ModulePath whose file names match FilePattern, ignoring case, and orders
    /// them so that each module comes after the modules it depends on.
    /// </summary>
    public class CustomModuleCatalog : IModuleCatalog
    {
        private readonly IContainerExtension m_container;
        /// <summary>
        /// Empty until Initialize runs; each call replaces the list instead of appending to it.
        /// </summary>
        private List<IModuleInfo> m_modules = new List<IModuleInfo>();

        public CustomModuleCatalog(IContainerExtension container)
        {
            m_container = container;
        }

        public string ModulePath { get; set; }

        public string FilePattern { get; set; }

        public IEnumerable<IModuleInfo> Modules => m_modules;

        public void Initialize()
        {
            var pattern = new Regex(FilePattern, RegexOptions.IgnoreCase);
            var found = new List<ModuleInfo>();
            // Files are sorted by name, ignoring case, so the discovery order, and with it the
            // order of unrelated modules, does not depend on the file system.
            foreach (var file in Directory.GetFiles(ModulePath).Where(f => pattern.IsMatch(Path.GetFileName(f))).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                try
                {
                    found.AddRange(GetModuleTypes(Assembly.LoadFrom(file)).Select(type => CreateModuleInfo(type, file)));
                }
                catch (Exception exception)
                {
                    // The module info is null because the file failed before any of its modules
                    // could be described.
                    m_container.Resolve<IModuleLoadErrorStrategy>().HandleModuleLoadError(null, Path.GetFileName(file), exception);
                }
            }

            // Order needs every module's dependencies, so it runs only after all files have been
            // scanned.
            m_modules = Order(found);
            ((ModuleManager)m_container.Resolve<IModuleManager>()).AddKnownModuleRange(found);
        }

        private static IEnumerable<Type> GetModuleTypes(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                // Keeps the types that did load, so one unresolvable type does not hide the file's
                // other modules.
                types = exception.Types.Where(t => t != null).ToArray();
            }
            return types.Where(t => typeof(IModule).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract);
        }

        private static ModuleInfo CreateModuleInfo(Type type, string file)
        {
            var attributes = type.GetCustomAttributes(true).OfType<Attribute>().ToList();
            var moduleInfo = new ModuleInfo(attributes.OfType<ModuleAttribute>().FirstOrDefault()?.ModuleName ?? type.Name, type)
            {
                AssemblyFile = file
            };
            foreach (var dependency in attributes.OfType<ModuleDependencyAttribute>())
            {
                moduleInfo.DependsOn.Add(dependency.ModuleName);
            }
            foreach (var attribute in attributes)
            {
                moduleInfo.Attributes.Add(attribute);
            }
            return moduleInfo;
        }

        /// <summary>
        /// Depth first, in the order found; a dependency that is missing or part of a cycle is left to the initializer,
        /// which refuses the module.
        /// </summary>
        private static List<IModuleInfo> Order(List<ModuleInfo> modules)
        {
            // For duplicate names, dependencies resolve to the first module found. A later module
            // with the same name fails the visiting check and never reaches ordered, although it
            // is still passed to the ModuleManager.
            var byName = modules.GroupBy(m => m.ModuleName).ToDictionary(g => g.Key, g => g.First());
            var ordered = new List<IModuleInfo>();
            // Names are never removed from visiting. A name seen again while its own visit is
            // still in progress is a cycle, and it returns early. For example, with A depending on
            // B and B depending on A, Visit(A) calls Visit(B), which calls Visit(A) and returns at
            // once; B is added first, then A.
            var visiting = new HashSet<string>();
            void Visit(ModuleInfo module)
            {
                if (ordered.Contains(module) || !visiting.Add(module.ModuleName))
                {
                    return;
                }
                foreach (var dependency in module.DependsOn)
                {
                    if (byName.TryGetValue(dependency, out var dependsOn))
                    {
                        Visit(dependsOn);
                    }
                }
                ordered.Add(module);
            }
            foreach (var module in modules)
            {
                Visit(module);
            }
            return ordered;
        }
    }
}
