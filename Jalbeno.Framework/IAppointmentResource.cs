using System.ComponentModel;

namespace Jalbeno.Framework
{
    /// <summary>
    /// A row of a calendar (room, apartment, group) appointments are placed on.
    /// </summary>
    public interface IAppointmentResource : INotifyPropertyChanged
    {
        int Id { get; }
        string Caption { get; }
        int? ParentId { get; }
        int? OleColor { get; }
    }
}
