using System;
using System.Collections;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// The choices of a lookup column: a fixed data source or one built for each row.
    /// </summary>
    public class GridColumnLookupConfiguration
    {
        public string ColumnNames { get; set; }

        public string DisplayMember { get; set; }

        /// <summary>
        /// The property of the chosen item that the cell stores; without one the item itself.
        /// </summary>
        public string ValueMember { get; set; }

        public IEnumerable DataSource { get; set; }

        public Func<object, IEnumerable> DynamicDataSource { get; set; }

        public bool AllowNull { get; set; }

        public bool AutoComplete { get; set; }

        public ColumnConfiguration[] Columns { get; set; }

        public System.Collections.Generic.List<ButtonInformation> ButtonInfos { get; set; }

        public IEnumerable GetDataSource(object row)
        {
            return DynamicDataSource != null ? DynamicDataSource(row) : DataSource;
        }
    }
}
