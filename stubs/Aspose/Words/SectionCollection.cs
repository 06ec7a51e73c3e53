// Stand-in for Aspose.Words.SectionCollection (served only with a paid licence): Clear removes the body's content,
// so the document keeps only its styles and page settings.
using System.Linq;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public class SectionCollection
    {
        private readonly Document m_document;

        internal SectionCollection(Document document)
        {
            m_document = document;
        }

        public void Clear()
        {
            using (var doc = m_document.Open())
            {
                var body = doc.MainDocumentPart.Document.Body;
                foreach (var element in body.Elements().Where(e => !(e is W.SectionProperties)).ToList())
                {
                    element.Remove();
                }
                doc.MainDocumentPart.Document.Save();
            }
        }
    }
}
