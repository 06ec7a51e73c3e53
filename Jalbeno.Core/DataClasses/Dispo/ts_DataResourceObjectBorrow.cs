/*
 * Holds one borrow of a resource object: the borrowing person, the borrow set it belongs to, its
 * dates, quantity and fees. The person is loaded by PersonId on first read and kept in m_person,
 * and setting Person writes both the kept object and the id.
 */
using System;
using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The borrowing of a resource object by a person, or a position of a borrow set (delivery slip) with its fees.
    /// </summary>
    [Table("ts_resourceobjectborrow", "resourceobjectborrowid")]
    public class ts_DataResourceObjectBorrow : ts_DataClass
    {
        private ts_DataPerson m_person;

        public int ResourceObjectBorrowId { get; set; }

        public int? ResourceObjectId { get; set; }

        public int? PersonId { get; set; }

        public int BorrowSetId { get; set; }

        public string ResourceObjectName { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string Note { get; set; }

        public decimal Quantity { get; set; }

        public decimal RentalFee { get; set; }

        public decimal CleaningCost { get; set; }

        /// <summary>
        /// Hands out the stored name, not a loaded resource object.
        /// </summary>
        public object ResourceObject => ResourceObjectName;

        public ts_DataPerson Person
        {
            // Returns the kept person if there is one, and null when PersonId is null. Otherwise
            // it loads the first matching person and keeps it. A null load result is not kept, so
            // the next read queries again.
            get => m_person ?? (PersonId == null ? null : m_person = Load<ts_DataPerson>(null, "personid = @p0", PersonId).FirstOrDefault());
            set
            {
                m_person = value;
                PersonId = value?.PersonId;
            }
        }
    }
}
