using Jalbeno.DataClasses.Base;

namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// A file attached to a data object.
    /// </summary>
    public interface IDataClassAttachment
    {
        int Id { get; }

        string OriginalFileName { get; }

        KnownFileType FileType { get; }
    }
}
