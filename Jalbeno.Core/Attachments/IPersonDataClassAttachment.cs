using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// An attachment of a person, owned by an owner group.
    /// </summary>
    public interface IPersonDataClassAttachment : IDataClassAttachment
    {
        ts_DataOwnerGroup Owner { get; set; }

        PublicPermission PublicPermission { get; set; }

        int Sort { get; set; }

        ts_DataPersonAttachmentCategory AttachmentCategory { get; set; }

        SpecialUsages? SpecialUsages { get; set; }
    }
}
