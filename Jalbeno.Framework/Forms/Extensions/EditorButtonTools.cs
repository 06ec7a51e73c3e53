using DevExpress.XtraEditors.Controls;
using Jalbeno.Framework.Data;

namespace Jalbeno.Framework.Forms.Extensions
{
    public static class EditorButtonTools
    {
        /// <summary>
        /// An editor button for the kind, with the kind in its Tag.
        /// </summary>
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
