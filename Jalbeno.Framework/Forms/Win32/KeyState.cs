/*
 * Reads modifier key state from Windows Forms.
 */
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms.Win32
{
    public static class KeyState
    {
        /// <summary>
        /// Tells whether a modifier key is held down now.
        /// </summary>
        public static bool IsKeyPushedDown(Keys key)
        {
            // Shift, Control and Alt key codes become their modifier flags, the only bits
            // ModifierKeys reports.
            switch (key)
            {
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                    key = Keys.Shift;
                    break;
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                    key = Keys.Control;
                    break;
                case Keys.Menu:
                case Keys.LMenu:
                case Keys.RMenu:
                    key = Keys.Alt;
                    break;
            }
            // All bits must be set, so Keys.None is always true and a plain key such as A is
            // always false.
            return (Control.ModifierKeys & key) == key;
        }
    }
}
