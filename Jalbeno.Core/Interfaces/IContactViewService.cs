using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Shows contacts (the contact part of the program).
    /// </summary>
    public interface IContactViewService
    {
        void OpenContactDetailsView(ts_DataPerson person);
    }
}
