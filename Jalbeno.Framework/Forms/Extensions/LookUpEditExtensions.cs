using System.Collections;
using System.Linq;
using DevExpress.XtraEditors;

namespace Jalbeno.Framework.Forms.Extensions
{
    public static class LookUpEditExtensions
    {
        /// <summary>
        /// Lists the data, shown by the display member.
        /// </summary>
        public static void SetData(this LookUpEdit edit, string displayMember, object data)
        {
            edit.Properties.DisplayMember = displayMember;
            edit.Properties.ValueMember = null;
            edit.Properties.DataSource = data;
        }

        /// <summary>
        /// Offers the values of the enum.
        /// </summary>
        public static void SetEnum<T>(this LookUpEdit edit) where T : System.Enum
        {
            edit.Properties.DataSource = System.Enum.GetValues(typeof(T));
        }

        public static void SelectFirstItem(this LookUpEdit edit)
        {
            edit.EditValue = (edit.Properties.DataSource as IEnumerable)?.Cast<object>().FirstOrDefault();
        }

        /// <summary>
        /// Lets the value be empty, without a button to clear it.
        /// </summary>
        public static void MakeNullableWithoutButton(this LookUpEdit edit)
        {
            edit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        }

        /// <summary>
        /// Lets the value be empty, an empty value meaning no filter.
        /// </summary>
        public static void MakeNullableFilter(this LookUpEdit edit)
        {
            edit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
        }
    }
}
