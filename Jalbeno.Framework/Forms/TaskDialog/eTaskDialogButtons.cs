/*
 * Buttons a task dialog shows, combinable as bit flags.
 */
using System;

namespace Jalbeno.Framework.Forms.TaskDialog
{
    [Flags]
    public enum eTaskDialogButtons
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 4,
        No = 8
    }
}
