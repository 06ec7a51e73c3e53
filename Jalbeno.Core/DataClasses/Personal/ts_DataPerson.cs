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
    }
}
