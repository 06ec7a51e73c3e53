using System;
using System.Windows.Forms;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// A key pressed in a view.
    /// </summary>
    public class ShortCutEventArgs : EventArgs
    {
        public ShortCutEventArgs(Keys keyData)
        {
            KeyData = keyData;
        }

        public Keys KeyData { get; }

        public Keys KeyCode => KeyData & Keys.KeyCode;

        public bool Handled { get; set; }
    }
}
