// Stand-in for DevExpress.XtraEditors.Controls.EditorButton (DevExpress WinForms, not served): a button of an editor.
namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Combo)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }

        public string Caption { get; set; }

        public object Tag { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Visible { get; set; } = true;
    }
}
