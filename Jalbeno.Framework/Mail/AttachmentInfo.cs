using System.IO;

namespace Jalbeno.Framework.Mail
{
    /// <summary>
    /// A file to attach to a mail: its name and its content.
    /// </summary>
    public class AttachmentInfo
    {
        public string DisplayName { get; set; }

        public Stream Stream { get; set; }
    }
}
