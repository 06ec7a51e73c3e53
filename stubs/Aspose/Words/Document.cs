// Stand-in for Aspose.Words.Document (served only with a paid licence): a Word document held as .docx
// (DocumentFormat.OpenXml), saved as .docx or, by its text, as PDF; or one a DocumentBuilder fills with paragraphs and
// tables, saved as .docx or .pdf (PdfWriter).
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public class Document
    {
        private readonly MemoryStream m_content = new MemoryStream();
        private readonly bool m_built;

        /// <summary>
        /// An empty document that a DocumentBuilder fills.
        /// </summary>
        public Document()
        {
            // Here MailMerge stays null, and only Save(string, SaveFormat) writes the builder's
            // blocks; the other Save overloads and GetText use the empty .docx content. In
            // Aspose.Words a new document has a blank section and a MailMerge object, and every
            // save writes the same content.
            m_built = true;
        }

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

        public SectionCollection Sections => new SectionCollection(this);

        /// <summary>
        /// Appends the body of the source document at the end of this one.
        /// </summary>
        public void AppendDocument(Document srcDoc, ImportFormatMode importFormatMode)
        {
            // importFormatMode is ignored here, and only the source's body elements are cloned
            // into this document's last section. Aspose.Words appends the source's sections with
            // their page setup, styles and images.
            using (var source = srcDoc.Open())
            using (var doc = Open())
            {
                var body = doc.MainDocumentPart.Document.Body;
                var last = body.Elements<W.SectionProperties>().LastOrDefault();
                foreach (var element in source.MainDocumentPart.Document.Body.Elements().Where(e => !(e is W.SectionProperties)))
                {
                    if (last != null)
                    {
                        last.InsertBeforeSelf(element.CloneNode(true));
                    }
                    else
                    {
                        body.AppendChild(element.CloneNode(true));
                    }
                }
                doc.MainDocumentPart.Document.Save();
            }
        }

        /// <summary>
        /// What a DocumentBuilder wrote: each block is a string (paragraph) or a list of rows of cell texts (table).
        /// </summary>
        internal List<object> Blocks { get; } = new List<object>();

        internal PageSetup PageSetup { get; } = new PageSetup();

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

        public void Save(string fileName, SaveFormat saveFormat)
        {
            if (m_built)
            {
                SaveBlocks(fileName, saveFormat);
                return;
            }
            using (var file = File.Create(fileName))
            {
                Save(file, saveFormat);
            }
        }

        public void Save(string fileName)
        {
            using (var file = File.Create(fileName))
            {
                // Here any extension other than .pdf saves as .docx. Aspose.Words also infers
                // other formats from the extension, such as .doc, .rtf or .html.
                Save(file, Path.GetExtension(fileName).ToLowerInvariant() == ".pdf" ? SaveFormat.Pdf : SaveFormat.Docx);
            }
        }

        public void Save(Stream stream, SaveFormat format)
        {
            if (format == SaveFormat.Pdf)
            {
                // PDF output here holds only the plain text from GetText, without fonts, borders
                // or images. Aspose.Words renders the laid-out pages.
                Saving.PdfWriter.Write(GetText(), stream);
                return;
            }
            m_content.Position = 0;
            m_content.CopyTo(stream);
        }

        private void SaveBlocks(string fileName, SaveFormat saveFormat)
        {
            if (saveFormat == SaveFormat.Pdf)
            {
                var lines = new List<string>();
                foreach (var block in Blocks)
                {
                    if (block is string text)
                    {
                        lines.Add(text);
                        lines.Add(string.Empty);
                    }
                    else
                    {
                        lines.AddRange(PdfWriter.FormatTable((List<List<string>>)block));
                        lines.Add(string.Empty);
                    }
                }
                PdfWriter.Write(fileName, lines, PageSetup.Orientation == Orientation.Landscape);
                return;
            }
            using (var package = WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
            {
                var main = package.AddMainDocumentPart();
                var body = new W.Body();
                foreach (var block in Blocks)
                {
                    if (block is string text)
                    {
                        body.AppendChild(new W.Paragraph(new W.Run(new W.Text(text ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve })));
                        continue;
                    }
                    var table = new W.Table(new W.TableProperties(new W.TableBorders(
                        new W.TopBorder { Val = W.BorderValues.Single, Size = 4 }, new W.BottomBorder { Val = W.BorderValues.Single, Size = 4 },
                        new W.LeftBorder { Val = W.BorderValues.Single, Size = 4 }, new W.RightBorder { Val = W.BorderValues.Single, Size = 4 },
                        new W.InsideHorizontalBorder { Val = W.BorderValues.Single, Size = 4 }, new W.InsideVerticalBorder { Val = W.BorderValues.Single, Size = 4 })));
                    foreach (var row in (List<List<string>>)block)
                    {
                        var tableRow = new W.TableRow();
                        foreach (var cell in row)
                        {
                            tableRow.AppendChild(new W.TableCell(new W.Paragraph(new W.Run(new W.Text(cell ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve }))));
                        }
                        table.AppendChild(tableRow);
                    }
                    body.AppendChild(table);
                }
                var section = new W.SectionProperties();
                if (PageSetup.Orientation == Orientation.Landscape)
                {
                    section.AppendChild(new W.PageSize { Width = 16838, Height = 11906, Orient = W.PageOrientationValues.Landscape });
                }
                body.AppendChild(section);
                main.Document = new W.Document(body);
                main.Document.Save();
            }
        }
    }
}
