namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// An attachment of a production, with its editable place in the list.
    /// </summary>
    public interface IProductionDataClassAttachment : IDataClassAttachment
    {
        int Sort { get; set; }
    }
}
