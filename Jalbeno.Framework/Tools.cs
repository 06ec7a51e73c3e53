/*
 * Small helpers: a comparer built from an equality delegate, a ReadOnlyDictionary in this
 * namespace, and runners that wait for async work.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jalbeno.Framework
{
    public class DynamicEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> m_equals;

        public DynamicEqualityComparer(Func<T, T, bool> equals)
        {
            m_equals = equals;
        }

        public bool Equals(T x, T y) => m_equals(x, y);

        // Equality is only known to the delegate, so every item lands in one bucket.
        public int GetHashCode(T obj) => 0;
    }

    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
        {
        }
    }

    public static class AsyncTools
    {
        public static void RunSync(Func<Task> task)
        {
            // Runs the delegate on the thread pool and blocks until it ends, so its awaits do not
            // resume on the blocked caller's context; exceptions come out unwrapped through
            // GetAwaiter.
            Task.Run(task).GetAwaiter().GetResult();
        }

        public static T RunSync<T>(Func<Task<T>> task)
        {
            return Task.Run(task).GetAwaiter().GetResult();
        }
    }
}
