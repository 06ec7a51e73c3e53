using Jalbeno.Core.Commands;

namespace Jalbeno.Core.Policies
{
    /// <summary>
    /// Decides whether the current user may open a view.
    /// </summary>
    public interface IViewSecurityPolicy
    {
        bool HasAccess(IViewConfiguration viewConfiguration);
    }
}
