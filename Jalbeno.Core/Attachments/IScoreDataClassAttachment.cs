namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// An attachment of a score copy.
    /// </summary>
    public interface IScoreDataClassAttachment : IDataClassAttachment
    {
    }
}
