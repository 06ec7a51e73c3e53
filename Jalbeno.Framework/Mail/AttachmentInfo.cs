using System.IO;

namespace Jalbeno.Framework.Mail
{
    /// <summary>
    /// A file or stream attached to a mail under its display name.
    /// </summary>
    public class AttachmentInfo
    {
        public string DisplayName { get; set; }
        public string FullFileName { get; set; }
        public Stream Stream { get; set; }
        public string ContentId { get; set; }
    }
}
