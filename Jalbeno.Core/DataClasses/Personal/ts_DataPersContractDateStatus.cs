/*
 * A lookup row for a person's contract date status. Ids decide equality and the hash code, and the
 * name is what ToString shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Personal
{
    [Table("ts_perscontractdatestatus", "perscontractdatestatusid")]
    public class ts_DataPersContractDateStatus : ts_DataObject
    {
        public int PersContractDateStatusId { get; set; }
        public string Name { get; set; }

        public override bool Equals(object obj) => obj is ts_DataPersContractDateStatus other && other.PersContractDateStatusId == PersContractDateStatusId;

        public override int GetHashCode() => PersContractDateStatusId;

        public override string ToString() => Name;
    }
}
