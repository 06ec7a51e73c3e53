namespace Jalbeno.Core.Export
{
    /// <summary>
    /// A settings page of an export profile.
    /// </summary>
    public interface IExportProfileSettingsPage
    {
    }
}
