namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A part of a document: a table, a text.
    /// </summary>
    public interface IDocumentElement
    {
    }
}
