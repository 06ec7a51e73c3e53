// Stand-in for Aspose.Words (served only with a paid licence): the members the program calls, writing real .docx
// files with DocumentFormat.OpenXml.
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public class Document
    {
        /// <summary>
        /// Writes the document as a Word file.
        /// </summary>
        public void Save(string fileName)
        {
            using (var document = WordprocessingDocument.Create(fileName, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = document.AddMainDocumentPart();
                main.Document = new DocumentFormat.OpenXml.Wordprocessing.Document(new Body());
                main.Document.Save();
            }
        }
    }
}
