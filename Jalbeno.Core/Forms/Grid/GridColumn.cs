using System.Windows.Forms;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A column of a ctrlDataClassGrid showing one property of the rows.
    /// </summary>
    public abstract class GridColumn
    {
        protected GridColumn(string fieldName, string caption, int width)
        {
            FieldName = fieldName;
            Caption = caption;
            Width = width;
        }

        public string FieldName { get; }

        public string Caption { get; }

        public int Width { get; }

        protected internal abstract DataGridViewColumn CreateColumn();

        protected T Setup<T>(T column) where T : DataGridViewColumn
        {
            column.DataPropertyName = FieldName;
            column.Name = FieldName;
            column.HeaderText = Caption;
            column.Width = Width;
            return column;
        }
    }
}
