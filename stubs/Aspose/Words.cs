// Stand-in for Aspose.Words (served only with a paid licence): the members the program calls. A document is a
// list of paragraphs and tables; Save writes .docx through DocumentFormat.OpenXml and .pdf through PdfWriter.
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum SaveFormat
    {
        Docx,
        Pdf
    }

    public enum Orientation
    {
        Portrait,
        Landscape
    }

    public class PageSetup
    {
        public Orientation Orientation { get; set; }
    }

    public class Document
    {
        /// <summary>
        /// Each block is a string (paragraph) or a list of rows of cell texts (table).
        /// </summary>
        internal List<object> Blocks { get; } = new List<object>();

        internal PageSetup PageSetup { get; } = new PageSetup();

        public void Save(string fileName, SaveFormat saveFormat)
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

    public class DocumentBuilder
    {
        private readonly Document m_document;
        private List<List<string>> m_table;
        private List<string> m_row;

        public DocumentBuilder(Document document)
        {
            m_document = document;
        }

        public PageSetup PageSetup => m_document.PageSetup;

        public void Writeln(string text)
        {
            m_document.Blocks.Add(text);
        }

        public void StartTable()
        {
            m_table = new List<List<string>>();
            m_document.Blocks.Add(m_table);
        }

        public void InsertCell()
        {
            if (m_row == null)
            {
                m_row = new List<string>();
                m_table.Add(m_row);
            }
            m_row.Add(string.Empty);
        }

        /// <summary>
        /// Inside a table, writes into the current cell.
        /// </summary>
        public void Write(string text)
        {
            if (m_row != null)
            {
                m_row[m_row.Count - 1] += text;
            }
            else
            {
                m_document.Blocks.Add(text);
            }
        }

        public void EndRow()
        {
            m_row = null;
        }

        public void EndTable()
        {
            m_row = null;
            m_table = null;
        }
    }
}
