namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// A column of a lookup's list: the field and its caption.
    /// </summary>
    public class ColumnConfiguration
    {
        public ColumnConfiguration(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
        }

        public ColumnConfiguration(string fieldName, string caption, int width)
            : this(fieldName, caption)
        {
            Width = width;
        }

        public int Width { get; }

        public string FieldName { get; }

        public string Caption { get; }
    }
}
