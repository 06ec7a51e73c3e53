using System;
using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A borrow of a copy by a person; open while it has no end date.
    /// </summary>
    [Table("ts_resourceobjectborrow", "resourceobjectborrowid")]
    public class ts_DataResourceObjectBorrow : ts_DataClass
    {
        private ts_DataPerson m_person;

        public int ResourceObjectBorrowId { get; set; }
        public int ResourceObjectId { get; set; }
        public int? PersonId { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Note { get; set; }

        public ts_DataPerson Person
        {
            get => m_person ?? (PersonId == null ? null : m_person = Load<ts_DataPerson>(null, "personid = @p0", PersonId).FirstOrDefault());
            set
            {
                m_person = value;
                PersonId = value?.PersonId;
            }
        }
    }
}
