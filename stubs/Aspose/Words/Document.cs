// Stand-in for Aspose.Words.Document (served only with a paid licence): a Word document held as .docx
// (DocumentFormat.OpenXml), saved as .docx or, by its text, as PDF.
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public class Document
    {
        private readonly MemoryStream m_content = new MemoryStream();

        public Document(Stream stream)
        {
            stream.CopyTo(m_content);
            MailMerge = new MailMerging.MailMerge(this);
        }

        public Document(string fileName)
        {
            using (var file = File.OpenRead(fileName))
            {
                file.CopyTo(m_content);
            }
            MailMerge = new MailMerging.MailMerge(this);
        }

        public MailMerging.MailMerge MailMerge { get; }

        internal WordprocessingDocument Open()
        {
            m_content.Position = 0;
            return WordprocessingDocument.Open(m_content, true);
        }

        /// <summary>
        /// The text of the body: one line per paragraph, table cells separated by tabs.
        /// </summary>
        public string GetText()
        {
            using (var doc = Open())
            {
                var sb = new StringBuilder();
                foreach (var element in doc.MainDocumentPart.Document.Body.Elements())
                {
                    if (element is W.Table table)
                    {
                        foreach (var row in table.Elements<W.TableRow>())
                        {
                            sb.AppendLine(string.Join("\t", row.Elements<W.TableCell>().Select(c => c.InnerText)));
                        }
                    }
                    else if (element is W.Paragraph)
                    {
                        sb.AppendLine(element.InnerText);
                    }
                }
                return sb.ToString();
            }
        }

        public void Save(string fileName)
        {
            using (var file = File.Create(fileName))
            {
                Save(file, Path.GetExtension(fileName).ToLowerInvariant() == ".pdf" ? SaveFormat.Pdf : SaveFormat.Docx);
            }
        }

        public void Save(Stream stream, SaveFormat format)
        {
            if (format == SaveFormat.Pdf)
            {
                Saving.PdfWriter.Write(GetText(), stream);
                return;
            }
            m_content.Position = 0;
            m_content.CopyTo(stream);
        }
    }
}
