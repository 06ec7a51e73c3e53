namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A paragraph of text.
    /// </summary>
    public partial class TextElement : DocumentElement
    {
        public TextElement(TsDocument document, string text = null)
            : base(document)
        {
            Text = text;
        }

        public string Text { get; set; }

        /// <summary>
        /// False: the text runs on in the line of the text before it.
        /// </summary>
        public bool IsLine { get; set; } = true;
    }
}
