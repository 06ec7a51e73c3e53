using System.Drawing;

namespace Jalbeno.Framework
{
    /// <summary>
    /// The colours and the font style a cell is shown in.
    /// </summary>
    public struct FontStyleAndColor
    {
        public BackAndForeColor Colors { get; set; }

        public FontStyle FontStyle { get; set; }
    }
}
