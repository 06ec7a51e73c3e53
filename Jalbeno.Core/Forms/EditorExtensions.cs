using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Jalbeno.Core.Forms
{
    public static class EditorExtensions
    {
        /// <summary>
        /// Offers the values of the enum and chooses the given one.
        /// </summary>
        public static void SetEnum<T>(this LookUpEdit edit, T value) where T : Enum
        {
            edit.Properties.DataSource = Enum.GetValues(typeof(T));
            edit.EditValue = value;
        }

        /// <summary>
        /// A filter whose checks can all be cleared, which means no filter.
        /// </summary>
        public static void MakeNullableFilter(this CheckedComboBoxEdit edit)
        {
            edit.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
        }
    }
}
