namespace Jalbeno.DataClasses.Base
{
    /// <summary>
    /// The kind of a stored file, known by its extension.
    /// </summary>
    public enum KnownFileType
    {
        Unknown,
        Picture,
        Pdf,
        Document
    }
}
