using System;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A column of a data grid: where its value comes from and whether a row's cell may be edited.
    /// </summary>
    public interface IGridColumn
    {
        string FieldName { get; }

        string Caption { get; }

        Type DataType { get; }

        string ColumnName { get; }

        int Width { get; }

        object GetValue(object row);

        void SetValue(object row, object value);

        bool IsEditable(object row);
    }
}
