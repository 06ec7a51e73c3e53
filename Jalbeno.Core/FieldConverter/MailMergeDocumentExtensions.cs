using System;
using System.IO;
using System.Linq;
using Aspose.Words;
using Aspose.Words.MailMerging;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Mail merge of Word templates with field converter data sources.
    /// </summary>
    public static class MailMergeDocumentExtensions
    {
        /// <summary>
        /// A new document from the whole template stream, read from its start.
        /// </summary>
        public static Document CreateNewDocumentFromTemplate(this Stream templateStream, bool closeStream)
        {
            if (templateStream.CanSeek)
                templateStream.Position = 0;
            var document = new Document(templateStream);
            if (closeStream)
                templateStream.Dispose();
            return document;
        }

        /// <summary>
        /// How many merge regions of the name the document has.
        /// </summary>
        public static int GetMergeRegionCount(this Document document, string regionName)
        {
            return document.MailMerge.GetFieldNames().Count(n => n.Equals("TableStart:" + regionName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Fills the region of the name from the data source, which is only created if the document has the region.
        /// </summary>
        public static void MailMergeWithRegions(this Document document, string regionName, Func<IMailMergeDataSource> dataSource)
        {
            if (document.GetMergeRegionCount(regionName) > 0)
                document.MailMerge.ExecuteWithRegions(dataSource());
        }

        /// <summary>
        /// Fills the fields outside regions from the first record of the data source.
        /// </summary>
        public static void PerformMailMerge(this Document document, IMailMergeDataSource dataSource, IFieldMergingCallback handler)
        {
            document.MailMerge.FieldMergingCallback = handler;
            document.MailMerge.Execute(dataSource);
        }

        /// <summary>
        /// Fills the region named by the prefix with all records of the converter, with the image converter's images.
        /// </summary>
        public static Document CreateMailMergeWithTablesDocument(this Stream templateStream, string fieldNamePrefix, IConverter converter, NoOpConverterFactory converterFactory,
            IImageFieldConverter imageConverter, bool removeEmptyParagraphs)
        {
            var document = templateStream.CreateNewDocumentFromTemplate(false);
            document.MailMerge.FieldMergingCallback = new MailMergeHandler(converterFactory);
            document.MailMerge.ExecuteWithRegions(new FieldConverterDataSource(converter, fieldNamePrefix, imageConverter));
            return document;
        }
    }
}
