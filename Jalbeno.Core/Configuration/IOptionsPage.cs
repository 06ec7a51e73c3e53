namespace Jalbeno.Core.Configuration
{
    /// <summary>
    /// A page of the options dialog; modules register theirs by name.
    /// </summary>
    public interface IOptionsPage
    {
    }
}
