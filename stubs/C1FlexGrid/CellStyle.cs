// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): a named cell style; unset values come from its base style.
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public class CellStyle
    {
        private Font m_font;
        private Color? m_foreColor;
        private Color? m_backColor;
        private TextAlignEnum? m_textAlign;

        internal CellStyle(string name, CellStyle baseStyle)
        {
            Name = name;
            BaseStyle = baseStyle;
            if (baseStyle != null)
            {
                // These four values and the border are copied once, so later changes to the base
                // style do not reach this style, unlike ComponentOne, where every element a style
                // leaves unset follows its base style.
                TextDirection = baseStyle.TextDirection;
                WordWrap = baseStyle.WordWrap;
                ImageAlign = baseStyle.ImageAlign;
                Display = baseStyle.Display;
                Border.Style = baseStyle.Border.Style;
                Border.Direction = baseStyle.Border.Direction;
            }
        }

        public string Name { get; }

        public CellStyle BaseStyle { get; }

        public Font Font
        {
            get => m_font ?? BaseStyle?.Font ?? Control.DefaultFont;
            set => m_font = value;
        }

        public Color ForeColor
        {
            get => m_foreColor ?? BaseStyle?.ForeColor ?? SystemColors.WindowText;
            set => m_foreColor = value;
        }

        public Color BackColor
        {
            get => m_backColor ?? BaseStyle?.BackColor ?? SystemColors.Window;
            set => m_backColor = value;
        }

        public TextAlignEnum TextAlign
        {
            get => m_textAlign ?? BaseStyle?.TextAlign ?? TextAlignEnum.LeftCenter;
            set => m_textAlign = value;
        }

        public ImageAlignEnum ImageAlign { get; set; }

        public TextDirectionEnum TextDirection { get; set; }

        public bool WordWrap { get; set; }

        public DisplayEnum Display { get; set; }

        public CellBorder Border { get; } = new CellBorder();

        private static class Control
        {
            public static readonly Font DefaultFont = System.Windows.Forms.Control.DefaultFont;
        }
    }
}
