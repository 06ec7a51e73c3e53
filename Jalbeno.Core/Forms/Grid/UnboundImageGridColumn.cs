using System;
using System.Collections.Generic;
using System.Drawing;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A column that shows, for each row, the image of the map whose id the row gives (-1: none).
    /// </summary>
    public class UnboundImageGridColumn : IGridColumn
    {
        public string FieldName { get; set; }

        public string Caption { get; set; }

        public Type DataType { get; set; }

        public string ColumnName => FieldName;

        public int Width { get; set; }

        public Dictionary<int, Image> ImageMap { get; set; }

        public Func<object, int> GetImageMapId { get; set; }

        public object GetValue(object row)
        {
            var id = GetImageMapId?.Invoke(row) ?? -1;
            return ImageMap != null && ImageMap.TryGetValue(id, out var image) ? image : null;
        }

        public void SetValue(object row, object value)
        {
        }

        public bool IsEditable(object row) => false;
    }
}
