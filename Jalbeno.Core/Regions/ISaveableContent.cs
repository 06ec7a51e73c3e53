using Jalbeno.Framework;

namespace Jalbeno.Core.Regions
{
    /// <summary>
    /// Content with changes that can be checked and saved.
    /// </summary>
    public interface ISaveableContent
    {
        OperationResult CanSave { get; }

        bool HasChanges { get; }

        OperationResult Save();
    }
}
