namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// The special use of a person's picture; one attachment per person holds each.
    /// </summary>
    public enum SpecialUsages
    {
        ProfilePicture = 1,
        SignaturePicture = 2
    }
}
