/*
 * Turns an invoice into an Aspose Words document by mail-merging it into its stored template.
 */
using Aspose.Words;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Invoice;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Builds the invoice document by mail merge of the template; null without template or invoice.
    /// </summary>
    public static class InvoiceDocumentBuilder
    {
        public static Document CreateDocument(ts_DataTemplate template, ts_DataInvoice invoice, IDocumentOutputService documentOutputService, IConverterContext converterContext)
        {
            // Returns before any template stream is opened.
            if (template == null || invoice == null)
            {
                return null;
            }
            // The template is opened read-only, and its stream is disposed once the merged
            // document has been built.
            using (var templateStream = documentOutputService.GetTemplateStream(template, true))
            {
                // The invoice converter is the only data source; the positions reach the template
                // through that converter's region.
                return WordTools.CreateMailMergeWithTablesDocument(templateStream, null, new InvoiceConverter(invoice), new NoOpConverterFactory(), null, false);
            }
        }
    }
}
