namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A paragraph of text.
    /// </summary>
    public class TextElement : DocumentElement
    {
        public TextElement(TsDocument document, string text = null)
            : base(document)
        {
            Text = text;
        }

        public string Text { get; set; }
    }
}
