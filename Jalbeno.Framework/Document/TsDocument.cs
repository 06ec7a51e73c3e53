using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A document made of elements, written by the document output as a spreadsheet.
    /// </summary>
    public class TsDocument
    {
        public List<IDocumentElement> Elements { get; } = new List<IDocumentElement>();
    }
}
