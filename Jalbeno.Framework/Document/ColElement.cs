using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A column of a table: its width (characters), the format of its values and its cells by row.
    /// </summary>
    public class ColElement
    {
        public double ColWidth { get; set; }

        public bool ColAutoWidth { get; set; }

        public string FormatString { get; set; }

        public List<CellElement> Cells { get; } = new List<CellElement>();
    }
}
