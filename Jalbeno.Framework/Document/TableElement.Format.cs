/*
 * Adds formats, row groups and a numeric setter to the table, its rows and its cells; each
 * instance starts with its own default format, so changing one format object touches no other.
 */
using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    public partial class TableElement
    {
        /// <summary>
        /// Rows kept together on one page when CanSplit is false.
        /// </summary>
        public class RowGroup
        {
            public bool CanSplit { get; set; } = true;

            public int StartIndex { get; set; }

            public int Length { get; set; }
        }

        public TsFormat Format { get; set; } = new TsFormat();

        public List<RowGroup> RowGroups { get; } = new List<RowGroup>();

        public RowElement AddNewRow() => AddRow();
    }

    public partial class RowElement
    {
        public TsFormat Format { get; set; } = new TsFormat();
    }

    public partial class CellElement
    {
        public TsFormat Format { get; set; } = new TsFormat();

        /// <summary>
        /// Columns the cell spans.
        /// </summary>
        public int ColSpan { get; set; } = 1;

        /// <summary>
        /// DisplayText still shows Text when it is set; without it the double is formatted with
        /// this string, e.g. 2.0 with "F0" gives "2".
        /// </summary>
        public void SetNumericValue(double value, string formatString)
        {
            Value = value;
            FormatString = formatString;
        }
    }
}
