// Stand-in for the PDF output of Aspose.Words (served only with a paid licence): writes text as a plain PDF
// (Helvetica, A4 pages of 60 lines).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Aspose.Words.Saving
{
    internal static class PdfWriter
    {
        private const int LinesPerPage = 60;

        public static void Write(string text, Stream stream)
        {
            var lines = text.Replace("\r", string.Empty).Split('\n').Select(l => l.Replace("\t", "    ")).ToList();
            var pages = new List<List<string>>();
            for (int i = 0; i < lines.Count || pages.Count == 0; i += LinesPerPage)
            {
                pages.Add(lines.Skip(i).Take(LinesPerPage).ToList());
            }
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
            };
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 10 Tf 12 TL 50 800 Td\n");
                foreach (var line in page)
                {
                    content.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                }
                content.Append("ET");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                // Characters outside Windows-1252 turn into '?' here, and lines are never wrapped,
                // so long ones run past the page edge. Aspose.Words embeds fonts and lays the text
                // out.
                var bytes = Encoding.GetEncoding(1252).GetString(Encoding.GetEncoding(1252).GetBytes(content.ToString()));
                objects.Add("<< /Length " + bytes.Length + " >>\nstream\n" + bytes + "\nendstream");
            }
            var encoding = Encoding.GetEncoding(1252);
            var output = new MemoryStream();
            var offsets = new List<long>();
            void Put(string s) { var b = encoding.GetBytes(s); output.Write(b, 0, b.Length); }
            Put("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(output.Length);
                Put((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            var xref = output.Length;
            Put("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                Put(offset.ToString("D10") + " 00000 n \n");
            }
            Put("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            output.Position = 0;
            output.CopyTo(stream);
        }
    }
}
