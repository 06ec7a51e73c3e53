/*
 * Holds the order approval status rows that ts_DataObject.Load returns for ts_evt.aktConnection,
 * read once at construction.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Budget
{
    public class ts_DataOrderApprovalStatus_C : List<ts_DataOrderApprovalStatus>
    {
        public ts_DataOrderApprovalStatus_C() : base(ts_DataObject.Load<ts_DataOrderApprovalStatus>(ts_evt.aktConnection))
        {
        }
    }
}
