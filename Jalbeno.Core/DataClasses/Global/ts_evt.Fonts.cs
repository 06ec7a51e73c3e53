using System.Drawing;

namespace Jalbeno.DataClasses.Global
{
    public static partial class ts_evt
    {
        /// <summary>
        /// The font documents and lists are written in.
        /// </summary>
        public static Font DefaultFont { get; set; } = new Font(FontFamily.GenericSansSerif, 9f);
    }
}
