using System.Collections;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Jalbeno.Framework.Forms.Extensions
{
    public static class LookUpEditExtensions
    {
        /// <summary>
        /// Lists the data source's items by the display member; the edit value is the item itself.
        /// </summary>
        public static void SetData(this LookUpEdit edit, string displayMember, object dataSource)
        {
            edit.Properties.DisplayMember = displayMember;
            edit.Properties.ValueMember = null;
            edit.Properties.Columns.Add(new LookUpColumnInfo(displayMember));
            edit.Properties.DataSource = dataSource;
        }

        public static void SelectFirstItem(this LookUpEdit edit)
        {
            edit.EditValue = (edit.Properties.DataSource as IEnumerable)?.Cast<object>().FirstOrDefault();
        }
    }
}
