namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// Base of the elements of a TsDocument.
    /// </summary>
    public abstract class DocumentElement
    {
        protected DocumentElement(TsDocument document)
        {
            Document = document;
        }

        public TsDocument Document { get; }
    }
}
