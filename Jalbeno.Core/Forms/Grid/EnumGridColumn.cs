using System;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A column whose value is one of the values of the enum T.
    /// </summary>
    public class EnumGridColumn<T> : GridColumn where T : struct
    {
        public EnumGridColumn(string fieldName, string caption, int width, Func<object, object> getValue, Action<object, object> setValue)
            : base(fieldName, caption, typeof(T), getValue, setValue)
        {
            Width = width;
        }

        public EnumGridColumn(string fieldName, string caption, int width)
            : base(fieldName, caption, typeof(T), width)
        {
        }

        public EnumGridColumn(string fieldName, string caption, int width, bool allowEditing)
            : this(fieldName, caption, width)
        {
            AllowEditing = allowEditing;
        }

        public T[] Values => (T[])Enum.GetValues(typeof(T));
    }
}
