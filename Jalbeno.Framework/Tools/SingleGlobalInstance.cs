using System;
using System.Threading;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// Holds a named mutex while it lives; HasHandle tells whether it was had within the timeout.
    /// </summary>
    public sealed class SingleGlobalInstance : IDisposable
    {
        private readonly Mutex m_mutex;

        public SingleGlobalInstance(string name, int timeoutSeconds)
        {
            m_mutex = new Mutex(false, name);
            try
            {
                HasHandle = m_mutex.WaitOne(TimeSpan.FromSeconds(timeoutSeconds), false);
            }
            catch (AbandonedMutexException)
            {
                HasHandle = true;
            }
        }

        public bool HasHandle { get; }

        public void Dispose()
        {
            if (HasHandle)
            {
                m_mutex.ReleaseMutex();
            }
            m_mutex.Dispose();
        }
    }
}
