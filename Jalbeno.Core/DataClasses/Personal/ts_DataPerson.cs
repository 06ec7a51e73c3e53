using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    [Table("ts_person", "personid")]
    public class ts_DataPerson : ts_DataObject
    {
        public int PersonId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MatchCode { get; set; }
        public bool IsCompany { get; set; }
        public int? OwnerGroupId { get; set; }
        public string Street { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }

        /// <summary>
        /// The first letter of the first name.
        /// </summary>
        public string FirstNameCode => string.IsNullOrEmpty(FirstName) ? string.Empty : FirstName.Substring(0, 1);

        public override string ToString() => string.IsNullOrEmpty(FirstName) ? LastName : LastName + ", " + FirstName;

        /// <summary>
        /// "NS": the name for searching, last name first.
        /// </summary>
        public string ToString(string format) => ToString();

        public override bool Equals(object obj) => obj is ts_DataPerson other && other.PersonId == PersonId && PersonId != 0 || ReferenceEquals(this, obj);

        public override int GetHashCode() => PersonId;
    }

    public class PersonFilter
    {
        public enum CompanyPerson
        {
            Both,
            Person,
            Company
        }

        public string Lastname { get; set; }
        public QueryStringComparer LastnameBy { get; set; }
        public CompanyPerson CompanyOrPerson { get; set; }
        public IEnumerable<ts_DataOwnerGroup> PermissionGroups { get; set; }
        public IEnumerable<ts_DataContractType> ContractTypes { get; set; }
        public IEnumerable<ts_DataDepartment> Departments { get; set; }

        /// <summary>
        /// Persons with a contract in this period (of the contract types and departments, where given).
        /// </summary>
        public Zeitraum Period { get; set; }

        /// <summary>
        /// SQL conditions on "Persons", joined with AND.
        /// </summary>
        public List<string> Conditions { get; } = new List<string>();

        /// <summary>
        /// The persons that meet the Conditions, by name.
        /// </summary>
        public List<ts_DataPerson> LoadPersons(TsDBA db)
        {
            var where = Conditions.Count == 0 ? null : "personid in (select Persons.PersonId from ts_person Persons where " + string.Join(" AND ", Conditions) + ")";
            return ts_DataObject.Load<ts_DataPerson>(db, where).OrderBy(p => p.LastName).ThenBy(p => p.FirstName).ToList();
        }
    }

    public class ts_DataPerson_C : List<ts_DataPerson>
    {
        public ts_DataPerson_C(TsDBA connection, PersonFilter filter)
        {
            var query = new ts_DataQuery();
            if (filter.Lastname != null)
            {
                switch (filter.LastnameBy)
                {
                    case QueryStringComparer.Equals:
                        query.Add("lastname ilike {0}", filter.Lastname);
                        break;
                    case QueryStringComparer.StartsWith:
                        query.Add("lastname ilike {0} || '%'", filter.Lastname);
                        break;
                    default:
                        query.Add("lastname ilike '%' || {0} || '%'", filter.Lastname);
                        break;
                }
            }
            if (filter.CompanyOrPerson != PersonFilter.CompanyPerson.Both)
            {
                query.Add("iscompany = {0}", filter.CompanyOrPerson == PersonFilter.CompanyPerson.Company);
            }
            if (filter.PermissionGroups != null)
            {
                query.Add("ownergroupid = ANY({0})", (object)ts_DataQuery.Ids(filter.PermissionGroups, g => g.OwnerGroupId));
            }
            if (filter.ContractTypes != null || filter.Departments != null || filter.Period != null)
            {
                var values = new List<object>();
                var conditions = new List<string> { "true" };
                if (filter.ContractTypes != null)
                {
                    conditions.Add("contracttypeid = ANY({" + values.Count + "})");
                    values.Add(ts_DataQuery.Ids(filter.ContractTypes, t => t.ContractTypeId));
                }
                if (filter.Departments != null)
                {
                    conditions.Add("departmentid = ANY({" + values.Count + "})");
                    values.Add(ts_DataQuery.Ids(filter.Departments, d => d.DepartmentId));
                }
                if (filter.Period != null)
                {
                    conditions.Add("startdate <= {" + values.Count + "} and (enddate is null or enddate >= {" + (values.Count + 1) + "})");
                    values.Add(filter.Period.End.Date);
                    values.Add(filter.Period.Start.Date);
                }
                query.Add("personid in (select personid from ts_contract where " + string.Join(" and ", conditions) + ")", values.ToArray());
            }
            AddRange(query.Load<ts_DataPerson>(connection).OrderBy(p => p.LastName).ThenBy(p => p.FirstName));
        }
    }
}
