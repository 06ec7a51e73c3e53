using System.Drawing;

namespace Jalbeno.Framework
{
    /// <summary>
    /// A back and a fore colour; the default is empty (standard colours).
    /// </summary>
    public class BackAndForeColor
    {
        public BackAndForeColor()
        {
        }

        public BackAndForeColor(Color backColor, Color foreColor)
        {
            BackColor = backColor;
            ForeColor = foreColor;
        }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public bool IsEmpty => BackColor.IsEmpty && ForeColor.IsEmpty;
    }
}
