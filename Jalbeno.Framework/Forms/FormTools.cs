using System.Drawing;

namespace Jalbeno.Framework.Forms
{
    public static class FormTools
    {
        public static Icon DefaultIcon { get; set; }
    }

    public static class DesignUtilities
    {
        public static bool InDesignMode { get; set; } = true;
    }
}
