using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// The page header: elements on its left side.
    /// </summary>
    public class HeaderElement : DocumentElement
    {
        public HeaderElement(TsDocument document)
            : base(document)
        {
        }

        public List<DocumentElement> Left { get; } = new List<DocumentElement>();
    }
}
