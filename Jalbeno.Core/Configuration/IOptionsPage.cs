namespace Jalbeno.Core.Configuration
{
    /// <summary>
    /// A page of the options dialog.
    /// </summary>
    public interface IOptionsPage
    {
    }
}
