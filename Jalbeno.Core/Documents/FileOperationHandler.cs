namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Writes a document to the file name it is given.
    /// </summary>
    public delegate void FileOperationHandler(string fileName);
}
