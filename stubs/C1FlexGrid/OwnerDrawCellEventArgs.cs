// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): a cell about to be drawn; the handler may change its
// style or text, or draw it itself and set Handled.
using System;
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public class OwnerDrawCellEventArgs : EventArgs
    {
        public OwnerDrawCellEventArgs(Graphics graphics, int row, int col, Rectangle bounds, CellStyle style, string text)
        {
            Graphics = graphics;
            Row = row;
            Col = col;
            Bounds = bounds;
            Style = style;
            Text = text;
        }

        public Graphics Graphics { get; }
        public int Row { get; }
        public int Col { get; }
        public Rectangle Bounds { get; }
        public CellStyle Style { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public bool Handled { get; set; }

        public void DrawCell()
        {
            C1FlexGrid.PaintCell(Graphics, Bounds, Style, Text, Image);
            Handled = true;
        }
    }
}
