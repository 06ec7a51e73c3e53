/*
 * Adds no members, so callers use only the parent-id based operations of IAttachmentToolsService.
 */
namespace Jalbeno.Core.Attachments
{
    public interface IInstrumentAttachmentToolsService : IAttachmentToolsService
    {
    }
}
