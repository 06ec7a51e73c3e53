namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// Adds no members, so callers use only the parent-id based operations of
    /// IAttachmentToolsService.
    /// </summary>
    public interface ITravelStepAttachmentToolsService : IAttachmentToolsService
    {
    }
}
