/*
 * Holds a person or company row and its display forms, and ts_DataPerson_C selects persons by a
 * filter. The filter constructor collects SQL conditions in a ts_DataQuery: a last-name match, a
 * company flag, owner groups, and one subquery on ts_contract for contract type, department and
 * period. The rows are then sorted by last name and then first name. The owner group, contact
 * category and contracts are looked up again on each property read.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using System;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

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
        public string PersonnelNo { get; set; }

        [NotStored]
        public string Mail
        {
            get => Email;
            set => Email = value;
        }

        /// <summary>
        /// First name, a space, then the last name. With no first name it is the last name alone.
        /// </summary>
        public string Fullname => string.IsNullOrEmpty(FirstName) ? LastName : FirstName + " " + LastName;

        /// <summary>
        /// With a null last name and no first name, KeyName yields an empty string where ToString
        /// yields null.
        /// </summary>
        public string KeyName => LastName + (string.IsNullOrEmpty(FirstName) ? string.Empty : ", " + FirstName);

        /// <summary>
        /// The owner group the person belongs to.
        /// </summary>
        public ts_DataOwnerGroup BesitzerGruppe
        {
            // Queries the owner group on every read; no instance is kept.
            get { return OwnerGroupId.HasValue ? Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId.Value).FirstOrDefault() : null; }
            set { OwnerGroupId = value?.OwnerGroupId; }
        }

        /// <summary>
        /// Precedence makes this read as: same type with equal nonzero ids, or the same reference.
        /// Two unsaved persons with id 0 are therefore equal only when they are one object.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataPerson other && other.PersonId == PersonId && PersonId != 0 || ReferenceEquals(this, obj);

        public override int GetHashCode() => PersonId;

        /// <summary>
        /// The last name under the name the contact forms use.
        /// </summary>
        [NotStored]
        public string Name
        {
            get => LastName;
            set => LastName = value;
        }


        /// <summary>
        /// The first letter of the first name.
        /// </summary>
        public string FirstNameCode => string.IsNullOrEmpty(FirstName) ? string.Empty : FirstName.Substring(0, 1);

        public override string ToString() => string.IsNullOrEmpty(FirstName) ? LastName : LastName + ", " + FirstName;

        /// <summary>
        /// "SF": surname, first name; else first name and surname.
        /// </summary>
        public string ToString(string format)
        {
            // Any format other than "SF" joins first and last name and trims the result, so a
            // missing first name leaves no leading space.
            return format == "SF" ? ToString() : (FirstName + " " + LastName).Trim();
        }

        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// The birthday, null when unknown.
        /// </summary>
        public PersonBirthday Birthday => BirthDate.HasValue ? new PersonBirthday(BirthDate.Value) : null;

        public int? ContactCategoryId { get; set; }

        /// <summary>
        /// Without a category id this returns a new empty category instead of null; its
        /// PersonCategoryType is Standard.
        /// </summary>
        public ts_DataContactCategory ContactCategory => ContactCategoryId.HasValue ? DataObjectCache.Get<ts_DataContactCategory>(ContactCategoryId.Value) : new ts_DataContactCategory();

        /// <summary>
        /// Runs a query on every read and passes each row through DataObjectCache.Merge.
        /// </summary>
        public IList<ts_DataContract> Contracts => ts_DataObject.Load<ts_DataContract>(null, "personid = @p0", PersonId).Select(c => DataObjectCache.Merge(c)).ToList();
    }

    public class ts_DataPerson_C : List<ts_DataPerson>
    {
        /// <summary>
        /// Uses ts_evt.aktConnection and a new PersonFilter with its default settings.
        /// </summary>
        public ts_DataPerson_C()
            : this(ts_evt.aktConnection, new PersonFilter())
        {
        }

        public ts_DataPerson_C(TsDBA connection, PersonFilter filter, object parameter)
            : this(connection, filter)
        {
        }

        public ts_DataPerson_C(TsDBA connection, PersonFilter filter)
        {
            var query = new ts_DataQuery();
            // A null Lastname adds no name condition; ilike makes every mode case-insensitive.
            if (filter.Lastname != null)
            {
                switch (filter.LastnameBy)
                {
                    case QueryStringComparer.Equals:
                        query.Add("lastname ilike {0}", filter.Lastname);
                        break;
                    case QueryStringComparer.StartsWith:
                        // Appends % after the value, so "Be" matches every last name starting with
                        // it.
                        query.Add("lastname ilike {0} || '%'", filter.Lastname);
                        break;
                    default:
                        // Every other comparer value finds the text anywhere in the last name.
                        query.Add("lastname ilike '%' || {0} || '%'", filter.Lastname);
                        break;
                }
            }
            // Both adds no condition; otherwise iscompany must equal whether Company was chosen.
            if (filter.CompanyOrPerson != PersonFilter.CompanyPerson.Both)
            {
                query.Add("iscompany = {0}", filter.CompanyOrPerson == PersonFilter.CompanyPerson.Company);
            }
            // A non-null list limits the result to those owner groups; an empty list then matches
            // no person.
            if (filter.PermissionGroups != null)
            {
                query.Add("ownergroupid = ANY({0})", (object)ts_DataQuery.Ids(filter.PermissionGroups, g => g.OwnerGroupId));
            }
            // All given contract criteria go into one subquery, so a person qualifies only if a
            // single contract meets all of them at once.
            if (filter.ContractTypes != null || filter.Departments != null || filter.Period != null)
            {
                var values = new List<object>();
                // The leading "true" is ANDed with the other conditions and keeps the joined text
                // valid.
                var conditions = new List<string> { "true" };
                if (filter.ContractTypes != null)
                {
                    // Placeholder numbers come from values.Count, so each index matches the
                    // position its value is added at. For example, with types and departments set
                    // they use {0} and {1}, and a period then takes {2} and {3}.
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
                    // The contract must start by the period end and either have no end date or end
                    // on or after the period start. The end is added before the start to match the
                    // placeholder order.
                    conditions.Add("startdate <= {" + values.Count + "} and (enddate is null or enddate >= {" + (values.Count + 1) + "})");
                    values.Add(filter.Period.Value.End.Date);
                    values.Add(filter.Period.Value.Start.Date);
                }
                query.Add("personid in (select personid from ts_contract where " + string.Join(" and ", conditions) + ")", values.ToArray());
            }
            // Sorting happens in memory after loading, with the default string ordering.
            AddRange(query.Load<ts_DataPerson>(connection).OrderBy(p => p.LastName).ThenBy(p => p.FirstName));
        }
    }
}
