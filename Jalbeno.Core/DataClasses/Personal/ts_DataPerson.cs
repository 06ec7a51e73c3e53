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
        public string PersonnelNo { get; set; }

        /// <summary>
        /// "SF": surname, first name; else first name and surname.
        /// </summary>
        public string ToString(string format)
        {
            return format == "SF" ? Name + (string.IsNullOrEmpty(FirstName) ? string.Empty : ", " + FirstName) : (FirstName + " " + Name).Trim();
        }
    }
}
