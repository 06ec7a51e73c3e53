// Stand-in for DevExpress.XtraEditors.Controls.EditorButton and ButtonPredefines (DevExpress is not served).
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
        Delete = 14
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }
}
