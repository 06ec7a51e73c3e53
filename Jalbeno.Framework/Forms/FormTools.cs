/*
 * Holds one static, settable icon for the whole process; it is null until something sets it.
 */
using System.Drawing;

namespace Jalbeno.Framework.Forms
{
    public static class FormTools
    {
        public static Icon DefaultIcon { get; set; }
    }
}
