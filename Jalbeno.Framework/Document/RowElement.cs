using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Document
{
    public partial class RowElement
    {
        private readonly TableElement m_table;

        public RowElement(TableElement table)
        {
            m_table = table;
            Cells = table.Cols.Select((c, i) => new TableCell(table, i)).ToList();
        }

        public List<TableCell> Cells { get; }

        public TsDocument Doc => m_table.Document;
    }
}
