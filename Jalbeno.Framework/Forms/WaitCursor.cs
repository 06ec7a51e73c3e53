/*
 * Meant for a using block: construction sets the wait cursor and disposal restores the old one.
 */
using System;
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// Shows the wait cursor until disposed.
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        /// <summary>
        /// Initialized before the constructor body sets the wait cursor.
        /// </summary>
        private readonly Cursor m_previous = Cursor.Current;

        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = m_previous;
        }
    }
}
