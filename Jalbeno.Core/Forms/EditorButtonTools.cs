using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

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
    }
}
