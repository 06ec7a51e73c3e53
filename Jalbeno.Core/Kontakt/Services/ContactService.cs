/*
 * Finds persons whose match code or last name starts with the given text, sorted by last name and
 * then first name. It lets the user pick one person in a list dialog, or opens a person's details
 * view through the view service resolved from the container.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Kontakt.Services
{
    public class ContactService : IContactService
    {
        public IEnumerable<ts_DataPerson> GetContactByMatchCode(string matchCode)
        {
            // ilike with a trailing '%' makes this a case-insensitive prefix match on either
            // column, so 'mey' finds a person whose match code or last name begins with 'Meyer'.
            return new ts_DataQuery().Add("(matchcode ilike {0} || '%' or lastname ilike {0} || '%')", matchCode)
                                     .Load<ts_DataPerson>(ts_evt.aktConnection)
                                     .OrderBy(p => p.LastName).ThenBy(p => p.FirstName);
        }
    }

    public class ContactViewService : IContactViewService
    {
        public ts_DataPerson ShowContactSelector(IEnumerable<ts_DataPerson> persons)
        {
            // Null when the dialog returns null; otherwise the first of the persons it returns.
            return ListSelectionDialog.Select(Resources.ContactViewService_ContactSelector_Caption, persons, false)?.FirstOrDefault();
        }

        public void OpenContactDetailsView(ts_DataPerson person)
        {
            Jalbeno.Core.InversionOfControl.Dependency.Resolve<IViewService>()
                   .ShowView("jalbeno.contact.persondetailsview", new Dictionary<string, object> { { "person", person } });
        }
    }
}
