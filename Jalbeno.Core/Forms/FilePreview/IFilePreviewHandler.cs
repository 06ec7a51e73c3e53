namespace Jalbeno.Core.Forms.FilePreview
{
    /// <summary>
    /// Shows a preview of the files it can handle; the viewers take the registered ones.
    /// </summary>
    public interface IFilePreviewHandler
    {
    }
}
