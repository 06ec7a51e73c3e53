namespace Jalbeno.Core.Import
{
    /// <summary>
    /// A column of the import file (0-based) mapped to an import field, with the field's configuration if it has one.
    /// </summary>
    public class MappedField
    {
        public int ColumnIndex { get; set; }

        public string FieldId { get; set; }

        public object Configuration { get; set; }
    }
}
