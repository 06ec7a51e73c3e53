using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A person: employee, guest or contact.
    /// </summary>
    [Table("ts_person", "personid")]
    public class ts_DataPerson : ts_DataObject
    {
        public int PersonId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Mail { get; set; }
        public int? OwnerGroupId { get; set; }

        public string Fullname => string.IsNullOrEmpty(FirstName) ? LastName : FirstName + " " + LastName;

        public string KeyName => LastName + (string.IsNullOrEmpty(FirstName) ? string.Empty : ", " + FirstName);

        /// <summary>
        /// The owner group the person belongs to.
        /// </summary>
        public ts_DataOwnerGroup BesitzerGruppe
        {
            get { return OwnerGroupId.HasValue ? Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId.Value).FirstOrDefault() : null; }
            set { OwnerGroupId = value?.OwnerGroupId; }
        }

        public override bool Equals(object obj) => obj is ts_DataPerson other && other.PersonId == PersonId && PersonId != 0 || ReferenceEquals(this, obj);

        public override int GetHashCode() => PersonId;

        public override string ToString() => Fullname;
    }
}
