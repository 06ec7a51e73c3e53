using System.Collections.Generic;

namespace Jalbeno.Core.Import
{
    /// <summary>
    /// A delimited text file whose columns are mapped to import fields.
    /// </summary>
    public class MappedFieldDataImportSettings : IDataImportSettings
    {
        public string FilePath { get; set; }

        public string ColumnSeparator { get; set; } = ";";

        public bool FirstRowIsHeader { get; set; }

        public List<MappedField> MappedFields { get; set; } = new List<MappedField>();
    }
}
