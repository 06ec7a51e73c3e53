using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Document
{
    public partial class TableRow
    {
        public TableRow(TableElement table)
        {
            Cells = table.Cols.Select((c, i) => new TableCell(table, i)).ToList();
        }

        public List<TableCell> Cells { get; }
    }
}
