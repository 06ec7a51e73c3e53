using Aspose.Words;
using Jalbeno.Core.Documents;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Library.Converter
{
    /// <summary>
    /// Builds the document of a costume part from a template. Filling templates belongs to the costume documents of the
    /// larger program, which are not part of this build: no document is built.
    /// </summary>
    public static class CostumePartDocumentBuilder
    {
        public static Document CreateDocument(ts_DataTemplate template, ts_DataResource costumePart, IDocumentOutputService documentOutputService, IConverterContext converterContext)
        {
            return null;
        }
    }

    /// <summary>
    /// Builds the document of a costume from a template; as CostumePartDocumentBuilder, no document is built.
    /// </summary>
    public static class CostumeDocumentBuilder
    {
        public static Document CreateDocument(ts_DataTemplate template, ts_DataResourceContainer costume, IDocumentOutputService documentOutputService, IConverterContext converterContext)
        {
            return null;
        }
    }
}
