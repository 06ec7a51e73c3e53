// Part of the Aspose.Words stand-in: writes lines of text as a plain PDF (Courier, A4), pages broken as needed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Aspose.Words
{
    /// <summary>
    /// Unlike Aspose.Words, which lays out a document's own fonts, styles and tables when it saves
    /// a PDF, this writes every line in 9-point Courier, without wrapping, as Windows-1252 text.
    /// </summary>
    internal static class PdfWriter
    {
        private const int FontSize = 9;
        private const int Leading = 12;

        /// <summary>
        /// Lays a table out in columns as wide as their widest cell.
        /// </summary>
        public static IEnumerable<string> FormatTable(List<List<string>> rows)
        {
            var count = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
            var widths = Enumerable.Range(0, count).Select(c => rows.Max(r => c < r.Count ? (r[c] ?? string.Empty).Length : 0)).ToArray();
            return rows.Select(r => string.Join("  ", r.Select((cell, c) => (cell ?? string.Empty).PadRight(widths[c]))).TrimEnd());
        }

        public static void Write(string fileName, IList<string> lines, bool landscape)
        {
            int width = landscape ? 842 : 595, height = landscape ? 595 : 842;
            int perPage = (height - 80) / Leading;
            var pages = new List<List<string>>();
            for (int i = 0; i < Math.Max(lines.Count, 1); i += perPage)
            {
                pages.Add(lines.Skip(i).Take(perPage).ToList());
            }

            // Objects: 1 catalog, 2 pages, 3 font, then per page its page object and content stream.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>"
            };
            for (int i = 0; i < pages.Count; i++)
            {
                var content = new StringBuilder();
                content.Append("BT /F1 ").Append(FontSize).Append(" Tf ").Append(Leading).Append(" TL 40 ").Append(height - 40).Append(" Td\n");
                foreach (var line in pages[i])
                {
                    content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
                }
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
            }

            var encoding = Encoding.GetEncoding(1252);
            using (var stream = new FileStream(fileName, FileMode.Create))
            {
                var offsets = new List<long>();
                WriteText(stream, encoding, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(stream.Position);
                    WriteText(stream, encoding, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
                }
                long xref = stream.Position;
                var trailer = new StringBuilder();
                trailer.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
                foreach (var offset in offsets)
                {
                    trailer.Append(offset.ToString("0000000000")).Append(" 00000 n \n");
                }
                trailer.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
                WriteText(stream, encoding, trailer.ToString());
            }
        }

        private static string Escape(string text)
        {
            return (text ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        }

        private static void WriteText(Stream stream, Encoding encoding, string text)
        {
            var bytes = encoding.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
