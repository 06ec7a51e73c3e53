using Jalbeno.Core.Regions;

namespace Jalbeno.Library.Works
{
    /// <summary>
    /// A page of the work version details; its model is the work version.
    /// </summary>
    public interface IWorkVersionPage : IPage, ISaveableContent
    {
    }
}
