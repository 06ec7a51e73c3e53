using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A row of a table with its cells by column.
    /// </summary>
    public partial class RowElement
    {
        private readonly TableElement m_table;

        public RowElement(TableElement table)
        {
            m_table = table;
            Cells = table.Cols.Select((c, i) => new CellElement(table, i) { Row = this }).ToList();
        }

        public List<CellElement> Cells { get; }

        public TsDocument Doc => m_table.Document;
    }
}
