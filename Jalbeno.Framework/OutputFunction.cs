namespace Jalbeno.Framework
{
    /// <summary>
    /// The format a document is put out in.
    /// </summary>
    public enum OutputFunction
    {
        Preview,
        PDF,
        Word,
        Excel
    }
}
