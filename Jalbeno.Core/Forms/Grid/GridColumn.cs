using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Framework;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A grid column bound to the row's property FieldName, or unbound with its own getter and setter.
    /// </summary>
    public class GridColumn : IGridColumn
    {
        private readonly Func<object, object> m_getValue;
        private readonly Action<object, object> m_setValue;

        public GridColumn(string fieldName, string caption, Type dataType, int width = -1)
        {
            FieldName = fieldName;
            Caption = caption;
            DataType = dataType;
            Width = width;
        }

        public GridColumn(string fieldName, string caption, Type dataType, Func<object, object> getValue, Action<object, object> setValue)
            : this(fieldName, caption, dataType)
        {
            m_getValue = getValue;
            m_setValue = setValue;
            // A column without a setter shows its values only.
            AllowEditing = setValue != null;
        }

        public GridColumn(string fieldName, string caption, Type dataType, Func<object, object> getValue)
            : this(fieldName, caption, dataType, getValue, null)
        {
        }

        /// <summary>
        /// An unbound column whose getter gets the row and the column's data.
        /// </summary>
        public GridColumn(string fieldName, string caption, Type dataType, Func<object, object, object> getValue, Action<object, object> setValue, object columnData)
            : this(fieldName, caption, dataType, row => getValue(row, columnData), setValue)
        {
            ColumnData = columnData;
        }

        /// <summary>
        /// A column computed from other columns of the grid (see GridColumnExpression).
        /// </summary>
        public GridColumn(string fieldName, string caption, Type dataType, string expression)
            : this(fieldName, caption, dataType)
        {
            Expression = expression;
            m_getValue = row => GridColumnExpression.Evaluate(Expression, name => Columns?.FirstOrDefault(c => c.FieldName == name)?.GetValue(row));
            AllowEditing = false;
        }

        public object ColumnData { get; }

        public string Expression { get; }

        /// <summary>
        /// The columns of the grid the column is in.
        /// </summary>
        public GridColumnCollection Columns { get; internal set; }

        public string Format { get; set; }

        public bool Visible { get; set; } = true;

        /// <summary>
        /// The column's total shows in the footer.
        /// </summary>
        public bool ShowSummary { get; set; }

        /// <summary>
        /// A button in each cell; clicked, it gets the row's data (true: the row changed).
        /// </summary>
        public Func<object, bool> ButtonAction { get; set; }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public Type DataType { get; set; }

        public string ColumnName { get; set; }

        public int Width { get; set; }

        public bool AllowEditing { get; set; } = true;

        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;

        public bool AllowFilter { get; set; } = true;

        /// <summary>
        /// Images shown instead of the value: for bool columns 1 stands for true and 0 for false.
        /// </summary>
        public Dictionary<int, Image> ImageMap { get; set; }

        public Func<object, bool> DynamicAllowEditing { get; set; }

        /// <summary>
        /// The colours and font style of the row's cell; null keeps the grid's.
        /// </summary>
        public Func<object, FontStyleAndColor?> FontStyleAndColor { get; set; }

        public virtual object GetValue(object row)
        {
            if (m_getValue != null)
                return m_getValue(row);

            // A field path (Contract.Person.LastName) follows the properties; a null on the way gives null.
            object value = row;
            foreach (var name in FieldName.Split('.'))
                value = value?.GetType().GetProperty(name)?.GetValue(value);
            return value;
        }

        public virtual void SetValue(object row, object value)
        {
            if (m_setValue != null)
            {
                m_setValue(row, value);
                return;
            }

            var property = row?.GetType().GetProperty(FieldName);
            if (property != null && property.CanWrite)
                property.SetValue(row, value);
        }

        /// <summary>
        /// The column has its own getter or a field path rather than a property of the row.
        /// </summary>
        public bool HasGetter => m_getValue != null || FieldName.Contains(".");

        public bool IsEditable(object row)
        {
            return AllowEditing && (DynamicAllowEditing == null || DynamicAllowEditing(row));
        }
    }
}
