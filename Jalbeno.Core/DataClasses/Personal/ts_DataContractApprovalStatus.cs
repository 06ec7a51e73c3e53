/*
 * A lookup row for a contract's approval status. Two instances are equal when their ids match, the
 * id serves as the hash code, and the name is the display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Personal
{
    [Table("ts_contractapprovalstatus", "contractapprovalstatusid")]
    public class ts_DataContractApprovalStatus : ts_DataObject
    {
        public int ContractApprovalStatusId { get; set; }
        public string Name { get; set; }

        public override bool Equals(object obj) => obj is ts_DataContractApprovalStatus other && other.ContractApprovalStatusId == ContractApprovalStatusId;

        public override int GetHashCode() => ContractApprovalStatusId;

        public override string ToString() => Name;
    }
}
