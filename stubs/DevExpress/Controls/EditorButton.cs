// Stand-in for the DevExpress WinForms controls (not served): the members the program calls, on plain Windows Forms.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Plus, Minus, Redo, Undo, Combo, Delete, OK, DropDown, Search, Clear, Separator }

    /// <summary>
    /// Only holds values: nothing in these stubs draws a button, whereas DevExpress draws each
    /// visible button inside its editor.
    /// </summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public EditorButton() : this(ButtonPredefines.Combo)
        {
        }

        public ButtonPredefines Kind { get; set; }

        public string Caption { get; set; }

        public object Tag { get; set; }

        public bool Enabled { get; set; } = true;

        public bool Visible { get; set; } = true;
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) => base.AddRange(buttons);
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
