using System.Collections.Concurrent;

namespace Jalbeno.DataClasses.Perso.Summen
{
    /// <summary>
    /// Cache of computed sums, emptied when the main window reloads.
    /// </summary>
    public static class SummenDAL
    {
        private static readonly ConcurrentDictionary<string, object> s_cache = new ConcurrentDictionary<string, object>();

        public static void Clear()
        {
            s_cache.Clear();
        }
    }
}
