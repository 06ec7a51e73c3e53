// Stand-in for DevExpress.XtraEditors.Controls.ButtonPredefines (DevExpress WinForms, not served).
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Glyph = 0,
        Close = 1,
        Right = 2,
        Left = 3,
        Up = 4,
        Down = 5,
        Ellipsis = 6,
        Combo = 7,
        Plus = 8,
        Minus = 9,
        Redo = 10,
        Undo = 11,
        Delete = 12,
        OK = 13,
        Clear = 14,
        Search = 15
    }
}
