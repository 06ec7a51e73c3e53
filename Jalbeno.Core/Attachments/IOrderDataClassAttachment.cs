namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// An attachment of a order, with its editable place in the list.
    /// </summary>
    public interface IOrderDataClassAttachment : IDataClassAttachment
    {
        int Sort { get; set; }
    }
}
