using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A row of a table with its cells by column.
    /// </summary>
    public partial class RowElement
    {
        public RowElement(TableElement table)
        {
            Cells = table.Cols.Select((c, i) => new CellElement(table, i) { Row = this }).ToList();
        }

        public List<CellElement> Cells { get; }
    }
}
