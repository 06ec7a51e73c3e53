namespace Jalbeno.Core.Commands
{
    /// <summary>
    /// A view made of pages, built by the controller type it names.
    /// </summary>
    public class PagedViewConfiguration : ViewConfiguration
    {
        public string ControllerType { get; set; }
    }
}
