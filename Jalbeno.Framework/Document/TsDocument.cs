using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A document built by a report: its elements in order, written out by the document output.
    /// </summary>
    public partial class TsDocument
    {
        public List<DocumentElement> Elements { get; } = new List<DocumentElement>();

        public bool Landscape { get; set; }
    }
}
