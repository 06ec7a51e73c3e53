namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// What users outside the attachment's owner group may do with it.
    /// </summary>
    public enum PublicPermission
    {
        Hide,
        Read,
        Write
    }
}
