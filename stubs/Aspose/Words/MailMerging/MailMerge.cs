// Stand-in for Aspose.Words.MailMerging.MailMerge (served only with a paid licence): fills the MERGEFIELDs of the
// .docx (simple and complex fields); a table row holding «TableStart:Name» is repeated for each row of the table Name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.MailMerging
{
    public class MailMerge
    {
        private readonly Document m_document;

        internal MailMerge(Document document)
        {
            m_document = document;
        }

        public MailMergeCleanupOptions CleanupOptions { get; set; }

        public IFieldMergingCallback FieldMergingCallback { get; set; }

        public string[] GetFieldNames()
        {
            using (var doc = m_document.Open())
            {
                return FieldNames(doc.MainDocumentPart.Document.Body).ToArray();
            }
        }

        /// <summary>
        /// Fills the fields outside regions from the first record of the source.
        /// </summary>
        public void Execute(IMailMergeDataSource dataSource)
        {
            // Only the first record is merged, into the single body. Aspose.Words repeats the
            // whole document for each record of the source.
            if (!dataSource.MoveNext())
            {
                return;
            }
            using (var doc = m_document.Open())
            {
                var body = doc.MainDocumentPart.Document.Body;
                Merge(body, Values(dataSource, FieldNames(body)));
                doc.MainDocumentPart.Document.Save();
            }
        }

        /// <summary>
        /// Repeats each table row holding «TableStart:» of the source's table for each of its records.
        /// </summary>
        public void ExecuteWithRegions(IMailMergeDataSource dataSource)
        {
            using (var doc = m_document.Open())
            {
                var body = doc.MainDocumentPart.Document.Body;
                // A region here is each table row holding its TableStart field, repeated on its
                // own, and TableEnd is only blanked. In Aspose.Words a region runs from TableStart
                // to TableEnd and may span several rows or whole paragraphs.
                var templateRows = RegionRows(body, dataSource.TableName);
                while (dataSource.MoveNext())
                {
                    foreach (var templateRow in templateRows)
                    {
                        var row = (W.TableRow)templateRow.CloneNode(true);
                        var map = Values(dataSource, FieldNames(row));
                        map["TableStart:" + dataSource.TableName] = string.Empty;
                        map["TableEnd:" + dataSource.TableName] = string.Empty;
                        Merge(row, map);
                        templateRow.InsertBeforeSelf(row);
                    }
                }
                foreach (var templateRow in templateRows)
                {
                    templateRow.Remove();
                }
                if ((CleanupOptions & MailMergeCleanupOptions.RemoveUnusedRegions) != 0)
                {
                    foreach (var unused in RegionRows(body, null))
                    {
                        unused.Remove();
                    }
                }
                doc.MainDocumentPart.Document.Save();
            }
        }

        /// <summary>
        /// The rows holding «TableStart:» of the table, of any table if null.
        /// </summary>
        private static List<W.TableRow> RegionRows(W.Body body, string tableName)
        {
            return body.Descendants<W.TableRow>().Where(r => FieldNames(r).Any(n => tableName == null
                ? n.StartsWith("TableStart:", StringComparison.OrdinalIgnoreCase)
                : n.Equals("TableStart:" + tableName, StringComparison.OrdinalIgnoreCase))).ToList();
        }

        private Dictionary<string, object> Values(IMailMergeDataSource dataSource, IEnumerable<string> fieldNames)
        {
            var map = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (var name in fieldNames.Distinct(StringComparer.OrdinalIgnoreCase))
            {
                if (!dataSource.GetValue(name, out var value))
                {
                    continue;
                }
                if (FieldMergingCallback != null)
                {
                    var args = new FieldMergingArgs { FieldName = name, FieldValue = value };
                    FieldMergingCallback.FieldMerging(args);
                    value = args.Text ?? value;
                }
                map[name] = value;
            }
            return map;
        }

        public void Execute(string[] fieldNames, object[] values)
        {
            var map = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < fieldNames.Length; i++)
            {
                map[fieldNames[i]] = values[i];
            }
            using (var doc = m_document.Open())
            {
                Merge(doc.MainDocumentPart.Document.Body, map);
                doc.MainDocumentPart.Document.Save();
            }
        }

        public void ExecuteWithRegions(DataTable table)
        {
            using (var doc = m_document.Open())
            {
                var body = doc.MainDocumentPart.Document.Body;
                foreach (var templateRow in body.Descendants<W.TableRow>().Where(r => FieldNames(r).Any(n => n.Equals("TableStart:" + table.TableName, StringComparison.OrdinalIgnoreCase))).ToList())
                {
                    foreach (DataRow dataRow in table.Rows)
                    {
                        var row = (W.TableRow)templateRow.CloneNode(true);
                        // This overload calls no FieldMergingCallback and ignores CleanupOptions,
                        // so unused regions stay. Aspose.Words applies both in this merge too.
                        var map = table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => dataRow[c], StringComparer.OrdinalIgnoreCase);
                        map["TableStart:" + table.TableName] = string.Empty;
                        map["TableEnd:" + table.TableName] = string.Empty;
                        Merge(row, map);
                        templateRow.InsertBeforeSelf(row);
                    }
                    templateRow.Remove();
                }
                doc.MainDocumentPart.Document.Save();
            }
        }

        private static IEnumerable<string> FieldNames(OpenXmlElement element)
        {
            return element.Descendants<W.SimpleField>().Select(f => FieldName(f.Instruction))
                .Concat(element.Descendants<W.FieldCode>().Select(c => FieldName(c.Text)))
                .Where(n => n != null);
        }

        private static string FieldName(string instruction)
        {
            // Splitting on spaces means a quoted name such as "First Name" yields only First, and
            // any switches after the name are dropped. Aspose.Words reads the whole quoted name.
            var parts = (instruction ?? string.Empty).Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length >= 2 && parts[0].Equals("MERGEFIELD", StringComparison.OrdinalIgnoreCase) ? parts[1].Trim('"') : null;
        }

        private static string Text(object value)
        {
            // Convert.ToString ignores format switches such as \@ or \#, which Aspose.Words
            // applies to the merged value.
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value);
        }

        private static void Merge(OpenXmlElement root, IDictionary<string, object> values)
        {
            foreach (var field in root.Descendants<W.SimpleField>().ToList())
            {
                var name = FieldName(field.Instruction);
                if (name != null && values.TryGetValue(name, out var value))
                {
                    field.InsertBeforeSelf(new W.Run(new W.Text(Text(value)) { Space = SpaceProcessingModeValues.Preserve }));
                    field.Remove();
                }
            }
            foreach (var code in root.Descendants<W.FieldCode>().ToList())
            {
                var name = FieldName(code.Text);
                if (name == null || !values.TryGetValue(name, out var value) || !(code.Parent is W.Run codeRun) || codeRun.Parent == null)
                {
                    continue;
                }
                // The field runs from the begin char before the code to the end char after it.
                var runs = codeRun.Parent.Elements<W.Run>().ToList();
                var index = runs.IndexOf(codeRun);
                var begin = runs.Take(index).LastOrDefault(r => r.Descendants<W.FieldChar>().Any(c => c.FieldCharType == W.FieldCharValues.Begin));
                var end = runs.Skip(index).FirstOrDefault(r => r.Descendants<W.FieldChar>().Any(c => c.FieldCharType == W.FieldCharValues.End));
                // Here a field whose begin or end char lies in another paragraph is left unmerged,
                // unlike Aspose.Words.
                if (begin == null || end == null)
                {
                    continue;
                }
                var fieldRuns = runs.Skip(runs.IndexOf(begin)).Take(runs.IndexOf(end) - runs.IndexOf(begin) + 1).ToList();
                begin.InsertBeforeSelf(new W.Run(new W.Text(Text(value)) { Space = SpaceProcessingModeValues.Preserve }));
                foreach (var run in fieldRuns)
                {
                    run.Remove();
                }
            }
        }
    }
}
