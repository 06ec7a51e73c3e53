namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Dialogs about the statuses of persons.
    /// </summary>
    public interface IPersStatusViewService
    {
    }
}
