using System;
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// Puts data on the clipboard under the full name of its type and reads it back; where no clipboard can be had
    /// (no display, a thread that may not use it) the data is kept in the process instead.
    /// </summary>
    public static class ClipboardHelper
    {
        private static object s_data;

        public static void SetData<T>(T data)
        {
            s_data = data;
            try
            {
                Clipboard.SetData(typeof(T).FullName, data);
                s_data = null;
            }
            catch (Exception)
            {
                // no clipboard: the copy stays in the process
            }
        }

        /// <summary>
        /// The data of that type on the clipboard; null when it holds none.
        /// </summary>
        public static T GetData<T>() where T : class
        {
            try
            {
                return Clipboard.GetData(typeof(T).FullName) as T ?? s_data as T;
            }
            catch (Exception)
            {
                return s_data as T;
            }
        }
    }
}
