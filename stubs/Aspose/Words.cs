// Stand-in for Aspose.Words (served only with a paid licence): page setup and DocumentBuilder, which writes paragraphs
// and tables into a Document (Words/Document.cs).
using System.Collections.Generic;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum Orientation
    {
        Portrait,
        Landscape
    }

    public class PageSetup
    {
        public Orientation Orientation { get; set; }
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
                // Outside a row, each Write here becomes a paragraph of its own. In Aspose.Words,
                // Write adds to the current paragraph until Writeln or a break ends it.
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
