using System.Drawing;

namespace Jalbeno.Framework.Forms.GridManager
{
    /// <summary>
    /// What a grid cell shows: its value, colours, font style, style name, image and tool tip.
    /// </summary>
    public class CellData
    {
        public object Value { get; set; }

        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public FontStyle FontStyle { get; set; }

        public string Style { get; set; }

        public Image Image { get; set; }

        public string ToolTip { get; set; }
    }
}
