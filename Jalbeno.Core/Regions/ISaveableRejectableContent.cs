using Jalbeno.Framework;

namespace Jalbeno.Core.Regions
{
    /// <summary>
    /// Saveable content whose changes can also be undone.
    /// </summary>
    public interface ISaveableRejectableContent : ISaveableContent
    {
        OperationResult RejectChanges();
    }
}
