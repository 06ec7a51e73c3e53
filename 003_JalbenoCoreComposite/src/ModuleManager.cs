/*
 * Tracks three things: the known modules, the modules that failed to load with their exceptions,
 * and the modules not started with a reason. Each collection has its own lock object. Public
 * readers get snapshot copies of the dictionaries, while adds and removals are internal, so only
 * code in this assembly changes them. Known modules are deduplicated by module name.
 */
namespace Jalbeno.Core.Composite
{
    using System;
    using System.Collections.Generic;

    using Jalbeno.Core.Modularity;
    using Jalbeno.Framework;
    using Jalbeno.Framework.Composite.Modularity;
    using Jalbeno.Framework.Extensions;
    using Jalbeno.Framework.Guard;

    public class ModuleManager:IModuleManager
    {
        private readonly Dictionary<string, Exception> m_failedModules = new Dictionary<string, Exception>();
        /// <summary>
        /// The lock is taken when enumeration starts and held until enumeration finishes or the
        /// enumerator is disposed, so a slow consumer blocks AddKnownModuleRange meanwhile.
        /// </summary>
        public IEnumerable<IModuleInfo> KnownModules
        {
            get
            {
                lock (m_knownModulesLock)
                {
                    foreach (var moduleInfo in m_knownModules)
                    {
                        yield return moduleInfo;
                    }
                }
            }
        }

        /// <summary>
        /// A module whose name is already in the set is not added again, because the set compares
        /// entries with ModuleInfoEquals.
        /// </summary>
        internal void AddKnownModuleRange(IEnumerable<ModuleInfo> moduleInfos)
        {
            lock (m_knownModulesLock)
            {
                m_knownModules.AddRange(moduleInfos);
            }
        }

        /// <summary>
        /// Failed modules and a possible exception
        /// </summary>
        public IDictionary<string, Exception> FailedModules
        {
            // The wrapper reads a copy taken under the lock, so concurrent adds do not affect a
            // reader.
            get
            {
                lock (m_failedModulesLock)
                {
                    return new ReadOnlyDictionary<string, Exception>(new Dictionary<string, Exception>(m_failedModules));
                }
            }
        }

        /// <summary>
        /// Clears only the failed list; known modules and non-startup entries stay.
        /// </summary>
        public void ResetFailedModules()
        {
            lock (m_failedModulesLock)
            {
                m_failedModules?.Clear();
            }
        }

        internal void AddFailedModule(string moduleName, Exception error)
        {
            lock (m_failedModulesLock)
            {
                // The first exception recorded for a name is kept, and later failures of that name
                // are ignored until RemoveFailedModule or ResetFailedModules clears the entry.
                if (!m_failedModules.ContainsKey(moduleName))
                {
                    m_failedModules.Add(moduleName, error);
                }
            }
        }

        /// <summary>
        /// Removing a name that is not present does nothing.
        /// </summary>
        internal void RemoveFailedModule(string moduleName)
        {
            lock (m_failedModulesLock)
            {
                m_failedModules.Remove(moduleName);
            }
        }

        private readonly Dictionary<string, string> m_nonStartupModules = new Dictionary<string, string>();

        public IDictionary<string, string> NonStartupModules
        {
            get
            {
                lock (m_nonStartupModulesLock)
                {
                    return new ReadOnlyDictionary<string, string>(new Dictionary<string, string>(m_nonStartupModules));
                }
            }
        }

        internal void AddNonStartupModuleName(string moduleName, string reason)
        {
            lock (m_nonStartupModulesLock)
            {
                // The first reason recorded for a name wins, as with failed modules.
                if (!m_nonStartupModules.ContainsKey(moduleName))
                {
                    m_nonStartupModules.Add(moduleName, reason);
                }
            }
        }

        internal void RemoveNonStartupModuleName(string moduleName)
        {
            lock (m_nonStartupModulesLock)
            {
                m_nonStartupModules.Remove(moduleName);
            }
        }

        public void ResetNonStartupModules()
        {
            lock (m_nonStartupModulesLock)
            {
                m_nonStartupModules?.Clear();
            }
        }

        /// <summary>
        /// Compares by ModuleName with an ordinal, case-sensitive comparison; the same reference or
        /// two nulls are equal, and a single null is not.
        /// </summary>
        static bool ModuleInfoEquals(ModuleInfo m1, ModuleInfo m2)
        {
            if (m1 == m2)
            {
                return true;
            }

            if (m1 == null || m2 == null)
            {
                return false;
            }

            return string.Equals(m1.ModuleName, m2.ModuleName);
        }

        /// <summary>
        /// Identity in the set is the module name, not the object, so a second ModuleInfo with the
        /// same name counts as already known.
        /// </summary>
        private readonly HashSet<ModuleInfo> m_knownModules = new HashSet<ModuleInfo>(new DynamicEqualityComparer<ModuleInfo>(ModuleInfoEquals));
        /// <summary>
        /// Separate locks let the three collections be used concurrently without blocking each
        /// other.
        /// </summary>
        private readonly object m_failedModulesLock = new object();
        private readonly object m_nonStartupModulesLock = new object();
        private readonly object m_knownModulesLock = new object();
    }
}
