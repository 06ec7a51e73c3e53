namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A person (contact) with address.
    /// </summary>
    [Table("persons", "personid")]
    public class ts_DataPerson : ts_DataObject
    {
        public int PersonId { get; set; }
        public string Name { get; set; }
        public string FirstName { get; set; }
        public string Street { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }

        public string LastName => Name;

        /// <summary>
        /// "NS": the name for searching, last name first.
        /// </summary>
        public string ToString(string format) => string.IsNullOrEmpty(FirstName) ? Name : Name + ", " + FirstName;

        public override bool Equals(object obj) => obj is ts_DataPerson other && other.PersonId == PersonId && PersonId != 0 || ReferenceEquals(this, obj);

        public override int GetHashCode() => PersonId;

        public override string ToString() => string.IsNullOrEmpty(FirstName) ? Name : FirstName + " " + Name;
    }
}
