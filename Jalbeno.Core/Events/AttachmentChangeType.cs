/*
 * Kinds of change carried by attachment-change event data.
 */
namespace Jalbeno.Core.Events
{
    public enum AttachmentChangeType
    {
        Added,
        Updated,
        Deleted
    }
}
