using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// Which persons a report takes: SQL conditions on "Persons", joined with AND.
    /// </summary>
    public class PersonFilter
    {
        public List<string> Conditions { get; } = new List<string>();

        public enum CompanyPerson
        {
            Both,
            Person,
            Company
        }

        public string Lastname { get; set; }
        public QueryStringComparer LastnameBy { get; set; }
        public CompanyPerson CompanyOrPerson { get; set; }
        public EmployeeOrExtern EmployeeOrExtern { get; set; }
        public IEnumerable<ts_DataOwnerGroup> PermissionGroups { get; set; }
        public IEnumerable<ts_DataContractType> ContractTypes { get; set; }
        public IEnumerable<ts_DataDepartment> Departments { get; set; }

        /// <summary>
        /// Persons with a contract in this period (of the contract types and departments, where given).
        /// </summary>
        public Zeitraum? Period { get; set; }
    

        public List<ts_DataPerson> LoadPersons(TsDBA db)
        {
            var where = Conditions.Count == 0 ? null : "personid in (select Persons.PersonId from Persons where " + string.Join(" AND ", Conditions) + ")";
            var persons = ts_DataObject.Load<ts_DataPerson>(db, where);
            persons.Sort((a, b) => string.Compare(a.Name + " " + a.FirstName, b.Name + " " + b.FirstName, System.StringComparison.CurrentCultureIgnoreCase));
            return persons;
        }
    }
}
