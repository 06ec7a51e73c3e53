/*
 * Holds a delivery slip row and resolves its person, production, owner group and positions by
 * querying on each read. Nothing is cached, so every access to Person, Production, OwnerGroup or
 * BorrowSetPositions runs a new load. The setters write only the ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A delivery slip: things lent to a person, with an optional lump sum, billed once by an invoice.
    /// </summary>
    [Table("ts_resourceobjectborrowset", "borrowsetid")]
    public class ts_DataResourceObjectBorrowSet : ts_DataObject
    {
        public int BorrowSetId { get; set; }
        public int? PersonId { get; set; }
        public int? ProductionId { get; set; }
        public int? OwnerGroupId { get; set; }
        public int? InvoiceId { get; set; }
        public DateTime StartDate { get; set; }
        public decimal? LumpSum { get; set; }
        public string Note { get; set; }

        public ts_DataPerson Person
        {
            get { return PersonId.HasValue ? Load<ts_DataPerson>(null, "personid = @p0", PersonId.Value).FirstOrDefault() : null; }
            set { PersonId = value?.PersonId; }
        }

        public ts_DataProduction Production => ProductionId.HasValue ? Load<ts_DataProduction>(null, "productionid = @p0", ProductionId.Value).FirstOrDefault() : null;

        public ts_DataOwnerGroup OwnerGroup
        {
            get { return OwnerGroupId.HasValue ? Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId.Value).FirstOrDefault() : null; }
            set { OwnerGroupId = value?.OwnerGroupId; }
        }

        /// <summary>
        /// The positions are the borrow rows whose BorrowSetId equals this set's id, freshly loaded
        /// on every access.
        /// </summary>
        public List<ts_DataResourceObjectBorrow> BorrowSetPositions => Load<ts_DataResourceObjectBorrow>(null, "borrowsetid = @p0", BorrowSetId);

        /// <summary>
        /// Declared with new, so it runs only when called through this type; a call through a
        /// base-typed reference reaches the base Save directly. It always returns true, and any
        /// base result is discarded.
        /// </summary>
        public new bool Save()
        {
            base.Save();
            return true;
        }
    }
}
