using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A column of a table with its width (characters) and its cells by row.
    /// </summary>
    public class ColElement
    {
        internal ColElement(int index)
        {
            Index = index;
        }

        public int Index { get; }

        public double ColWidth { get; set; }

        public bool ColAutoWidth { get; set; }

        public List<CellElement> Cells { get; } = new List<CellElement>();
    }
}
