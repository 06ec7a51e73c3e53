using System.Drawing;

namespace Jalbeno.Framework
{
    /// <summary>
    /// A back and a fore colour; empty ones leave the default.
    /// </summary>
    public struct BackAndForeColor
    {
        public BackAndForeColor(Color backColor, Color foreColor)
        {
            BackColor = backColor;
            ForeColor = foreColor;
        }

        public Color BackColor { get; }

        public Color ForeColor { get; }

        public bool IsEmpty => BackColor.IsEmpty && ForeColor.IsEmpty;

        public bool IsBackColorEmpty => BackColor.IsEmpty || BackColor.A == 0;

        public bool IsForeColorEmpty => ForeColor.IsEmpty || ForeColor.A == 0;
    }
}
