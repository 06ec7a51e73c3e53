using System.Collections.Concurrent;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// Master data read once per session: the modules assigned to the user.
    /// </summary>
    public partial class BasicCache : IBasicCache
    {
        public ts_Module AssignedModules { get; private set; }

        public void PreLoad(ts_Module assignedModules)
        {
            AssignedModules = assignedModules;
        }

        public void Clear()
        {
            AssignedModules = ts_Module.None;
        }
    }

    /// <summary>
    /// Data read on demand and kept until cleared.
    /// </summary>
    public class DataCache : IDataCache
    {
        private readonly ConcurrentDictionary<string, object> m_items = new ConcurrentDictionary<string, object>();

        public T Get<T>(string key, System.Func<T> load)
        {
            return (T)m_items.GetOrAdd(key, k => load());
        }

        public void Clear()
        {
            m_items.Clear();
        }
    }
}
