namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// Builds the parts reports share, such as the page footer.
    /// </summary>
    public interface IDocumentBuilder
    {
        void SetFooterDefault(TsDocument document);
    }

    public class DocumentBuilder : IDocumentBuilder
    {
        public void SetFooterDefault(TsDocument document)
        {
            document.SetDefaultFooter();
        }
    }
}
