using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Jalbeno.Framework.Data;

namespace Jalbeno.Core.Forms
{
    public static class EditorButtonTools
    {
        /// <summary>
        /// Adds a button that empties the editor.
        /// </summary>
        public static void MakeNullableEditor(LookUpEdit edit)
        {
            var clearButton = new EditorButton(ButtonPredefines.Delete);
            edit.Properties.Buttons.Add(clearButton);
            edit.ButtonClick += (sender, e) =>
            {
                if (e.Button == clearButton)
                    edit.EditValue = null;
            };
        }

        /// <summary>
        /// An editor button for the kind, with the kind in its Tag.
        /// </summary>
        public static EditorButton CreateNewButton(ButtonKind kind, bool enabled)
        {
            var button = CreateNewButton(kind);
            button.Enabled = enabled;
            return button;
        }

        public static EditorButton CreateNewButton(ButtonKind kind)
        {
            switch (kind)
            {
                case ButtonKind.New:
                    return new EditorButton(ButtonPredefines.Plus) { Tag = kind };
                case ButtonKind.Delete:
                    return new EditorButton(ButtonPredefines.Delete) { Tag = kind };
                default:
                    return new EditorButton(ButtonPredefines.Ellipsis) { Tag = kind };
            }
        }
    }
}
