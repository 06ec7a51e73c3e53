namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// A report offered by the artistic report selection, registered under its type's full name.
    /// </summary>
    public interface ITSDocumentArtisticReport
    {
    }
}
