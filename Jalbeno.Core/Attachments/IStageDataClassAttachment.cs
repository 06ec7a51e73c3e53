namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// An attachment of a stage, with its editable place in the list.
    /// </summary>
    public interface IStageDataClassAttachment : IDataClassAttachment
    {
        int Sort { get; set; }
    }
}
