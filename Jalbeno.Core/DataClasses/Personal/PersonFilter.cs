using System.Collections.Generic;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// Which persons a report takes: SQL conditions on "Persons", joined with AND.
    /// </summary>
    public class PersonFilter
    {
        public List<string> Conditions { get; } = new List<string>();

        public List<ts_DataPerson> LoadPersons(TsDBA db)
        {
            var where = Conditions.Count == 0 ? null : "personid in (select Persons.PersonId from Persons where " + string.Join(" AND ", Conditions) + ")";
            var persons = ts_DataObject.Load<ts_DataPerson>(db, where);
            persons.Sort((a, b) => string.Compare(a.Name + " " + a.FirstName, b.Name + " " + b.FirstName, System.StringComparison.CurrentCultureIgnoreCase));
            return persons;
        }
    }
}
