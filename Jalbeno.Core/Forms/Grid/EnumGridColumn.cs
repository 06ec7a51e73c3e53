using System;
using System.Windows.Forms;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A column choosing one of the values of the enum T.
    /// </summary>
    public class EnumGridColumn<T> : GridColumn where T : struct
    {
        public EnumGridColumn(string fieldName, string caption, int width) : base(fieldName, caption, width)
        {
        }

        protected internal override DataGridViewColumn CreateColumn()
        {
            return Setup(new DataGridViewComboBoxColumn { DataSource = Enum.GetValues(typeof(T)), ValueType = typeof(T) });
        }
    }
}
