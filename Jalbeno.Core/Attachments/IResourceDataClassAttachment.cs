namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// An attachment of a resource (a costume part's pictures ...).
    /// </summary>
    public interface IResourceDataClassAttachment : IDataClassAttachment
    {
        int Sort { get; }

        bool IsImage { get; }
    }
}
