/*
 * Builds a Word document from a template stream by mail merge. The converter's first record fills
 * the plain merge fields. When a prefix is given, the same values are also offered under
 * "prefix.field". Next, the converter's own regions are combined with any regions the caller
 * passes in. Each region converter is read out into a DataTable and merged as a repeating region.
 * DoMailMerge chains the build and the Save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Aspose.Words;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework.Aspose.Word
{
    using Document = global::Aspose.Words.Document;

    /// <summary>
    /// Mail merge of Word templates with converters.
    /// </summary>
    public static class WordTools
    {
        public static void Save(Document document, string fileName)
        {
            document.Save(fileName);
        }

        /// <summary>
        /// Merges the converter's first record into the template, and each of its regions as a table.
        /// </summary>
        public static Document CreateMailMergeWithTablesDocument(Stream templateStream, string fieldNamePrefix, IConverter converter, NoOpConverterFactory converterFactory,
            IDictionary<string, IConverter> regions, bool removeEmptyParagraphs)
        {
            var document = new Document(templateStream);
            // Steps the cursor from before the first record onto the first one, so GetValue below
            // reads that record.
            converter.MoveNext();
            var names = converter.FieldNames.ToList();
            var values = names.Select(converter.GetValue).ToList();
            if (!string.IsNullOrEmpty(fieldNamePrefix))
            {
                // Example: with FieldNames [Name] and prefix "Customer", names become [Name,
                // Customer.Name] and values [v, v], so both field spellings in the template are
                // filled.
                names.AddRange(converter.FieldNames.Select(n => fieldNamePrefix + "." + n));
                values.AddRange(values.ToList());
            }
            document.MailMerge.Execute(names.ToArray(), values.ToArray());
            // Copies the converter's regions with case-insensitive keys. A caller-supplied region
            // with the same name, in any casing, then replaces it.
            var allRegions = new Dictionary<string, IConverter>(converter.Regions, StringComparer.OrdinalIgnoreCase);
            if (regions != null)
            {
                foreach (var region in regions)
                {
                    allRegions[region.Key] = region.Value;
                }
            }
            foreach (var region in allRegions)
            {
                // Each region converter is consumed here, so a converter passed in twice would
                // yield no rows the second time.
                document.MailMerge.ExecuteWithRegions(ToTable(region.Key, region.Value));
            }
            return document;
        }

        /// <summary>
        /// Merges the template stream and saves the document to the target path.
        /// </summary>
        public static void DoMailMerge(this Stream templateStream, string fieldNamePrefix, IConverter converter, string targetPath, IDictionary<string, IConverter> regions = null)
        {
            Save(CreateMailMergeWithTablesDocument(templateStream, fieldNamePrefix, converter, new NoOpConverterFactory(), regions, false), targetPath);
        }

        /// <summary>
        /// Gives one object-typed column per field name. Rows are read from the converter's current
        /// position until MoveNext returns false, which for a fresh converter is every record.
        /// </summary>
        private static DataTable ToTable(string name, IConverter converter)
        {
            var table = new DataTable(name);
            foreach (var field in converter.FieldNames)
            {
                table.Columns.Add(field, typeof(object));
            }
            while (converter.MoveNext())
            {
                table.Rows.Add(converter.FieldNames.Select(converter.GetValue).ToArray());
            }
            return table;
        }
    }
}
