/*
 * Keeps the count of repeated header rows and a default row height with its rule; the height and
 * rule are set together, and only through SetDefaultRowHeight.
 */
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Document
{
    public partial class TableElement
    {
        /// <summary>
        /// The first rows, repeated on each page.
        /// </summary>
        public int HeaderRowCount { get; set; }

        public double DefaultRowHeight { get; private set; }

        public HeightRule DefaultRowHeightRule { get; private set; }

        public void SetDefaultRowHeight(double height, HeightRule rule)
        {
            DefaultRowHeight = height;
            DefaultRowHeightRule = rule;
        }
    }
}
