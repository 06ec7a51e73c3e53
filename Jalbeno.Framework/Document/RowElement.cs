using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A row of a table with its cells by column.
    /// </summary>
    public class RowElement
    {
        internal RowElement(int index)
        {
            Index = index;
        }

        public int Index { get; }

        public List<CellElement> Cells { get; } = new List<CellElement>();
    }
}
